using System.Xml.Serialization;

namespace BLL.WebRPT
{
    /// <summary>
    /// A report parameter sent to WebRPT.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class Param
    {
        public string nome { get; set; }
        public string valor { get; set; }
    }
}
