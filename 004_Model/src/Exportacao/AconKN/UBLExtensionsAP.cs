using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// UBL extensions of an AP invoice.
    /// </summary>
    public class UBLExtensionsAP
    {
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonExtensionComponents-2")]
        public UBLExtensionAP UBLExtension { get; set; }
    }
}
