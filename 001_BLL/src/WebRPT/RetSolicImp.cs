using System.Xml.Serialization;

namespace BLL.WebRPT
{
    /// <summary>
    /// Answer of WebRPT: situacaoProcessamento 0 is success, else mensagemRespota tells why; one
    /// entry per file made.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/")]
    public class RetSolicImp
    {
        public int situacaoProcessamento { get; set; }
        public string mensagemRespota { get; set; }
        public RetImpItem[] retImpList { get; set; }
    }
}
