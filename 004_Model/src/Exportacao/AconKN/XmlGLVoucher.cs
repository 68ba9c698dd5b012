using System.Xml.Serialization;

namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// GL voucher file (EDI 758): one voucher batch with its header and detail lines.
    /// </summary>
    [XmlRoot("GLVoucher")]
    public class XmlGLVoucher
    {
        public decimal TotalDebitLcAmount { get; set; }
        public VoucherBatch VoucherBatch { get; set; }
    }
}
