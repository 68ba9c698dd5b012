using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Pricing reference of an AP invoice line.
    /// </summary>
    public class PricingReference
    {
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2")]
        public AlternativeConditionPrice AlternativeConditionPrice { get; set; }
    }
}
