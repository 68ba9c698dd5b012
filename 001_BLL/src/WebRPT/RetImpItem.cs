using System.Xml.Serialization;

namespace BLL.WebRPT
{
    /// <summary>
    /// A file WebRPT made: its content and the number of records the report read.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class RetImpItem
    {
        public byte[] arquivoGerado { get; set; }
        public int quantidadeRegistro { get; set; }
    }
}
