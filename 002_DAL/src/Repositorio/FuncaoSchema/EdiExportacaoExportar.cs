namespace DAL.Repositorio.FuncaoSchema
{
    /// <summary>
    /// fnc_ediexportacao_exportar: the lines of the EDI file of a lot (each ending in its line
    /// break), built from the lot's records and the given file name and parameters.
    /// </summary>
    public class EdiExportacaoExportar : Funcao
    {
        public EdiExportacaoExportar(int grupo, int empresa, int filial, int unidade, int usuario, long ediExportacao,
            long? sequenciaLote, string cnpjCpfCodigo, int? ediTipo, string nomeArquivo, string valoresParametros)
        {
            nome = "fnc_ediexportacao_exportar";
            this.parametros = new object[] { grupo, empresa, filial, unidade, usuario, ediExportacao, sequenciaLote, cnpjCpfCodigo, ediTipo, nomeArquivo, valoresParametros };
        }
    }
}
