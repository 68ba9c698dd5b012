namespace Model.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Result of ixlanor.fnc_arquivoedi_processar_importacao, which records the lines of a stored
    /// file of any other EDI type: erro tells whether it failed and mensagem why.
    /// </summary>
    public class ArquivoEdiProcessarImportacao
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
