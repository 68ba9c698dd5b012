/*
 * Root of the AP invoice that XmlSerializer writes. InvoiceAP holds the header strings, one
 * LegalMonetaryTotalAP and a list of InvoiceLineAP. Each child class sets the namespace of its own
 * elements, so every UBL namespace in the output comes from these attributes. Xmlns binds the four
 * namespaces to fixed prefixes on the root, so the serializer reuses ns2 to ns5 instead of
 * generating its own prefixes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// AP invoice file (EDI 719, UBL): header, totals and lines. The root is written without a
    /// namespace and renamed ns5:Invoice by the caller, so ns2..ns5 are declared here.
    /// </summary>
    [XmlRoot("Invoice")]
    public class InvoiceAP
    {
        /// <summary>
        /// [XmlNamespaceDeclarations] makes the serializer emit these four declarations on the
        /// root. The initializer runs for every new instance, so callers need not set it.
        /// </summary>
        [XmlNamespaceDeclarations]
        public XmlSerializerNamespaces Xmlns { get; set; } = new XmlSerializerNamespaces(new[]
        {
            new System.Xml.XmlQualifiedName("ns2", "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2"),
            new System.Xml.XmlQualifiedName("ns3", "urn:oasis:names:specification:ubl:schema:xsd:CommonExtensionComponents-2"),
            new System.Xml.XmlQualifiedName("ns4", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2"),
            new System.Xml.XmlQualifiedName("ns5", "urn:oasis:names:specification:ubl:schema:xsd:Invoice-2"),
        });
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonExtensionComponents-2")]
        public UBLExtensionsAP UBLExtensions { get; set; }
        /// <summary>
        /// ID, IssueDate and the code fields are strings, so their text is written exactly as the
        /// caller set it, including the date format.
        /// </summary>
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public string ID { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public string IssueDate { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public string InvoiceTypeCode { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public string DocumentCurrencyCode { get; set; }
        /// <summary>
        /// AccountingSupplierParty and AccountingCustomerParty are plain strings, so each is
        /// written as a text-only element in the aggregate namespace.
        /// </summary>
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2")]
        public string AccountingSupplierParty { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2")]
        public string AccountingCustomerParty { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2")]
        public LegalMonetaryTotalAP LegalMonetaryTotal { get; set; }
        /// <summary>
        /// Each list item becomes one InvoiceLine sibling, with no wrapping element. A null list
        /// and an empty list both write no lines.
        /// </summary>
        [XmlElement("InvoiceLine", Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2")]
        public List<InvoiceLineAP> InvoiceLine { get; set; }
    }
}
