namespace DAL.Repositorio.FuncaoSchema.Manutencao
{
    /// <summary>
    /// Call that lists the files of the documents of a download request.
    /// </summary>
    public class SacSolicitacaoDownloadBuscaDocumento : Funcao
    {
        public SacSolicitacaoDownloadBuscaDocumento(string pIdentificadorDownload)
        {
            this.nome = "manutencao.fnc_sac_solicitacaodownload_busca_documento";
            this.parametros = new object[] { pIdentificadorDownload };
        }
    }
}
