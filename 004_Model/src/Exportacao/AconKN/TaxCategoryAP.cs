/*
 * Tax category inside a tax subtotal. Name and Percent are written as basic-component strings, and
 * TaxScheme is a plain string in the aggregate namespace, so it is written as a text-only element.
 */
using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Tax category of an AP invoice line.
    /// </summary>
    public class TaxCategoryAP
    {
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public string Name { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public string Percent { get; set; }
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2")]
        public string TaxScheme { get; set; }
    }
}
