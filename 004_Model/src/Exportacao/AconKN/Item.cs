using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Item of an AP invoice line (its name is the traffic reference).
    /// </summary>
    public class Item
    {
        [XmlElement(Namespace = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2")]
        public string Name { get; set; }
    }
}
