using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Payable amount of an AP invoice with its currency.
    /// </summary>
    public class PayableAmount
    {
        [XmlAttribute]
        public string currencyID { get; set; }
        [XmlText]
        public string Valor { get; set; }
    }
}
