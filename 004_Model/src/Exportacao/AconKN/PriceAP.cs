using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Price of an AP invoice line.
    /// </summary>
    public class PriceAP
    {
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public PriceAmountAP PriceAmount { get; set; }
    }
}
