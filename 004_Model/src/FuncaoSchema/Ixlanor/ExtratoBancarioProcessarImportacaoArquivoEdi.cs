namespace Model.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Result of ixlanor.fnc_extratobancario_processar_importacao_arquivoedi, which records the
    /// bank statement lines of a stored file: erro tells whether it failed and mensagem why.
    /// </summary>
    public class ExtratoBancarioProcessarImportacaoArquivoEdi
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
