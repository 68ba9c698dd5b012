namespace DAL.Repositorio.FuncaoSchema
{
    /// <summary>
    /// Describes a call that returns the export files to send with their sending data: from an id
    /// on, or one id of one sending type (passed as its number).
    /// </summary>
    public class ExportacaoArquivoBuscaRegistroTipoEnvio : Funcao
    {
        public ExportacaoArquivoBuscaRegistroTipoEnvio(long pId)
        {
            this.nome = "arquivo.fnc_exportacaoarquivo_busca_registro_tipoenvio";
            this.parametros = new object[] { pId };
        }

        public ExportacaoArquivoBuscaRegistroTipoEnvio(long pAPartirDoId, long pIdEspecifico, Model.TipoExportacao pTipoEnvio)
        {
            this.nome = "arquivo.fnc_exportacaoarquivo_busca_registro_tipoenvio";
            this.parametros = new object[] { pAPartirDoId, pIdEspecifico, (int)pTipoEnvio };
        }
    }
}
