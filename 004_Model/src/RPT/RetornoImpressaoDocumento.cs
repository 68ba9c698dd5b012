namespace Model.RPT
{
    /// <summary>
    /// Result of one report: the generated file (also as Base64 in arquivoGeradoHTML), its name,
    /// the number of records and the report's SQL.
    /// </summary>
    public class RetornoImpressaoDocumento
    {
        public SituacaoProcessamentoDocumento situacaoProcessamentoDocumento { get; set; }
        public string mensagemResposta { get; set; }
        public string nomeArquivoRPT { get; set; }
        public string nomeArquivoGerado { get; set; }
        public byte[] arquivoGerado { get; set; }
        public string arquivoGeradoHTML { get; set; }
        public int quantidadeRegistro { get; set; }
        public string query { get; set; }
    }
}
