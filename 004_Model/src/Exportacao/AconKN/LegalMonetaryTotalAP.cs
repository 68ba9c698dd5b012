/*
 * Totals block of an AP invoice: four amount elements in the basic-components namespace. Each is a
 * class of its own so it can carry a currencyID attribute beside its value text. A property left
 * null is omitted from the output.
 */
using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Totals of an AP invoice.
    /// </summary>
    public class LegalMonetaryTotalAP
    {
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public TaxExclusiveAmount TaxExclusiveAmount { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public TaxInclusiveAmount TaxInclusiveAmount { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public PayableRoundingAmount PayableRoundingAmount { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public PayableAmount PayableAmount { get; set; }
    }
}
