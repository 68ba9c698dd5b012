using System.Xml.Serialization;

namespace BLL.WebRPT
{
    /// <summary>
    /// A report for WebRPT: its template, the database it reads and the files to make from it.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class Rpt
    {
        public string nome { get; set; }
        public byte[] arquivoRPT { get; set; }
        public string caminhoRPT { get; set; }
        public ConexaoBD conexaoBD { get; set; }
        public ImpItem[] impList { get; set; }
    }
}
