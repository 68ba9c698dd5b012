using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// ACON header of an AP invoice: company, origin and creditor account. Written as ns2 and
    /// unqualified by the caller.
    /// </summary>
    public class ApInvoiceHeaderInfo
    {
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2")]
        public string CompanyCode { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2")]
        public string GeneratedFrom { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2")]
        public string AccountCode { get; set; }
    }
}
