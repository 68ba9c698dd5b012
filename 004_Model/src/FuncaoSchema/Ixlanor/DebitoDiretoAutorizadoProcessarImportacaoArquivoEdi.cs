namespace Model.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Result of ixlanor.fnc_debitodiretoautorizado_processar_importacao_arquivoedi, which records
    /// the authorised direct debits of a stored file: erro tells whether it failed and mensagem
    /// why.
    /// </summary>
    public class DebitoDiretoAutorizadoProcessarImportacaoArquivoEdi
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
