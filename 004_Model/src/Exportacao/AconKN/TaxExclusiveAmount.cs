using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Total without taxes of an AP invoice with its currency.
    /// </summary>
    public class TaxExclusiveAmount
    {
        [XmlAttribute]
        public string currencyID { get; set; }
        [XmlText]
        public string Valor { get; set; }
    }
}
