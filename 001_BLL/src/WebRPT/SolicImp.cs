using System.Xml.Serialization;

namespace BLL.WebRPT
{
    /// <summary>
    /// Request to WebRPT: the reports to render.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class SolicImp
    {
        public string versao { get; set; }
        public Rpt[] RPT { get; set; }
    }
}
