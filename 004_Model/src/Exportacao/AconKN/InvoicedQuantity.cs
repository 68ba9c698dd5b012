using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Quantity of an AP invoice line with its unit.
    /// </summary>
    public class InvoicedQuantity
    {
        [XmlAttribute]
        public string unitCode { get; set; }
        [XmlText]
        public string Valor { get; set; }
    }
}
