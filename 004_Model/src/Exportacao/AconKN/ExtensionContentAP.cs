using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Content of the AP invoice extension: the ACON header info.
    /// </summary>
    public class ExtensionContentAP
    {
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2")]
        public ApInvoiceHeaderInfo ApInvoiceHeaderInfo { get; set; }
    }
}
