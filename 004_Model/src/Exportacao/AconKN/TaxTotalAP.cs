using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Tax total of an AP invoice line. Its amounts are written as ns3 (TaxAmountAP and
    /// PriceAmountAP hold the ns4 names) and renamed ns4 by the caller.
    /// </summary>
    public class TaxTotalAP
    {
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonExtensionComponents-2")]
        public TaxAmount TaxAmount { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonExtensionComponents-2")]
        public RoundingAmount RoundingAmount { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2")]
        public TaxSubtotalAP TaxSubtotal { get; set; }
    }
}
