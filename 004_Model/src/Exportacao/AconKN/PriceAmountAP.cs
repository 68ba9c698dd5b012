using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Price amount of an AP invoice line with its currency.
    /// </summary>
    public class PriceAmountAP
    {
        [XmlAttribute]
        public string currencyID { get; set; }
        [XmlText]
        public string Valor { get; set; }
    }
}
