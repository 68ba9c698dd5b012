using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// One UBL extension of an AP invoice.
    /// </summary>
    public class UBLExtensionAP
    {
        [XmlElement("ExtensionContent", Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonExtensionComponents-2")]
        public ExtensionContentAP ExtensionContentAP { get; set; }
    }
}
