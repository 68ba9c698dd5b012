using System.Collections.Generic;
using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Header of a voucher with its detail lines (one VoucherDetail element each).
    /// </summary>
    public class VoucherHeader
    {
        public string Description { get; set; }
        public string NoOfVoucherDetail { get; set; }
        [XmlElement("VoucherDetail")]
        public List<VoucherDetail> VoucherDetail { get; set; }
    }
}
