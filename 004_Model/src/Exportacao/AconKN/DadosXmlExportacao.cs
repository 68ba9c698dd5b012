using System.Xml;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// One generated ACON file: its name, XML, the document's group/company/branch/unit and type,
    /// and the batch whose log holds its errors (0 when it had none).
    /// </summary>
    public class DadosXmlExportacao
    {
        public int Grupo { get; set; }
        public int Empresa { get; set; }
        public int Filial { get; set; }
        public int Unidade { get; set; }
        public int TipoDocumento { get; set; }
        public string NomeArquivo { get; set; }
        public XmlDocument Xml { get; set; }
        public int SequenciaLog { get; set; }
    }
}
