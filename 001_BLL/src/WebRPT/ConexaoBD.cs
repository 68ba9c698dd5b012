/*
 * Holds the connection settings of the database a report reads; XmlSerializer writes them in the
 * tempuri.org namespace inside a WebRPT request.
 */
using System.Xml.Serialization;

namespace BLL.WebRPT
{
    /// <summary>
    /// Database a WebRPT report reads.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class ConexaoBD
    {
        public string servidor { get; set; }
        /// <summary>
        /// The port is kept as text and sent exactly as written.
        /// </summary>
        public string porta { get; set; }
        public string banco { get; set; }
        public string usuario { get; set; }
        public string senha { get; set; }
    }
}
