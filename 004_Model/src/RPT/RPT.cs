using System.Collections.Generic;

namespace Model.RPT
{
    /// <summary>
    /// One report to generate: the stored template (idRelatorioUpload, or the latest upload of
    /// idRelatorio when zero), its connection, parameters, output type and file name.
    /// </summary>
    public class RPT
    {
        public long idRelatorio { get; set; }
        public long idRelatorioUpload { get; set; }
        public string nomeArquivoPDF { get; set; }
        public tipoGeracao tipoArquivo { get; set; }
        public ConexaoBancoDados conexaoBancoDados { get; set; }
        public List<Parametro> parametros { get; set; } = new List<Parametro>();
    }
}
