using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Alternative price of an AP invoice line. Its amount is written as ns3 (PriceAmountAP holds
    /// the ns4 name) and renamed ns4 by the caller.
    /// </summary>
    public class AlternativeConditionPrice
    {
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonExtensionComponents-2")]
        public PriceAmount PriceAmount { get; set; }
    }
}
