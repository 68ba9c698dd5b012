namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// Detail line of a voucher: either an FSL part (job file) or a GL part (account), with the
    /// amount.
    /// </summary>
    public class VoucherDetail
    {
        public Fsl Fsl { get; set; }
        public Gl Gl { get; set; }
        public string DebitCreditAmountType { get; set; }
        public string CurrencyCode { get; set; }
        public decimal LcAmount { get; set; }
        public string GlParticular1 { get; set; }
    }
}
