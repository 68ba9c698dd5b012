namespace Model.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Result of ixlanor.fnc_contacorrente_processar_importacao_arquivoedi, which records the
    /// account charges of a stored file: erro tells whether it failed and mensagem why.
    /// </summary>
    public class ContaCorrenteProcessarImportacaoArquivoEdi
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
