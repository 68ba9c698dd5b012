namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Batch of a GL voucher file: company, date, origin and the single voucher header.
    /// </summary>
    public class VoucherBatch
    {
        public string CompanyCode { get; set; }
        public string VoucherDate { get; set; }
        public string GeneratedFrom { get; set; }
        public string Reverse { get; set; }
        public string Description { get; set; }
        public string NoOfVoucher { get; set; }
        public VoucherHeader VoucherHeader { get; set; }
    }
}
