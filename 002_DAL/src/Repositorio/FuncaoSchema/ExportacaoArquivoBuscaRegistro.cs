namespace DAL.Repositorio.FuncaoSchema
{
    /// <summary>
    /// Describes a call that returns the export files to send; with an id, only that one.
    /// </summary>
    public class ExportacaoArquivoBuscaRegistro : Funcao
    {
        public ExportacaoArquivoBuscaRegistro()
        {
            this.nome = "arquivo.fnc_exportacaoarquivo_busca_registro";
            this.parametros = new object[] { };
        }

        public ExportacaoArquivoBuscaRegistro(long pId)
        {
            this.nome = "arquivo.fnc_exportacaoarquivo_busca_registro";
            this.parametros = new object[] { pId };
        }
    }
}
