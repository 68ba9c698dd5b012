/*
 * One InvoiceLine element of an AP invoice. Basic values go in the basic-components namespace and
 * nested groups in the aggregate one. A property left null is omitted from the element, so a line
 * can carry only the parts the caller fills.
 */
using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Line of an AP invoice.
    /// </summary>
    public class InvoiceLineAP
    {
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public string ID { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public string Note { get; set; }
        /// <summary>
        /// InvoicedQuantity and LineExtensionAmount are classes, not strings, so each element can
        /// carry a unitCode or currencyID attribute beside its value text.
        /// </summary>
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public InvoicedQuantity InvoicedQuantity { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public LineExtensionAmount LineExtensionAmount { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public string AccountingCost { get; set; }
        /// <summary>
        /// DocumentReference, PricingReference, TaxTotal, Item and Price each nest further classes.
        /// PricingReference and TaxTotal hold amounts in the extension namespace rather than the
        /// basic one.
        /// </summary>
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2")]
        public DocumentReferenceAP DocumentReference { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2")]
        public PricingReference PricingReference { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2")]
        public TaxTotalAP TaxTotal { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2")]
        public Item Item { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2")]
        public PriceAP Price { get; set; }
    }
}
