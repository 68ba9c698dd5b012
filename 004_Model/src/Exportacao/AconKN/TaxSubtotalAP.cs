/*
 * Pairs one tax amount with its category. TaxAmount, in the basic namespace, carries a currencyID
 * attribute. TaxCategory nests the name, percent and scheme.
 */
using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Tax subtotal of an AP invoice line.
    /// </summary>
    public class TaxSubtotalAP
    {
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public TaxAmountAP TaxAmount { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2")]
        public TaxCategoryAP TaxCategory { get; set; }
    }
}
