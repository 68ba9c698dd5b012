using System.Xml.Serialization;

namespace BLL.WebRPT
{
    /// <summary>
    /// One file to make from a WebRPT report: its name and the parameter values.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class ImpItem
    {
        public string nomePDF { get; set; }
        public Param[] paramList { get; set; }
    }
}
