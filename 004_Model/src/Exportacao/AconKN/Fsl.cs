namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// FSL part of a voucher detail: job file, charge category and creditor.
    /// </summary>
    public class Fsl
    {
        public string JobFileNo { get; set; }
        public string ChargeCategory { get; set; }
        public string FslCreditor { get; set; }
    }
}
