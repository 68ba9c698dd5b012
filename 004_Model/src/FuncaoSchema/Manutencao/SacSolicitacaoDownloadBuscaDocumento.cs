namespace Model.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Result of manutencao.fnc_sac_solicitacaodownload_busca_documento: one file of the documents of a
    /// download request.
    /// </summary>
    public class SacSolicitacaoDownloadBuscaDocumento
    {
        public byte[] conteudoarquivo { get; set; }
        public string nomearquivo { get; set; }
        public string extensao { get; set; }
        public int tamanho { get; set; }
    }
}
