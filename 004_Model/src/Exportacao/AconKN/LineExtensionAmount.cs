using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Amount of an AP invoice line with its currency.
    /// </summary>
    public class LineExtensionAmount
    {
        [XmlAttribute]
        public string currencyID { get; set; }
        [XmlText]
        public string Valor { get; set; }
    }
}
