namespace Model.Exportacao.AconKN
{
    /// <summary>
    /// GL part of a voucher detail: the ledger account.
    /// </summary>
    public class Gl
    {
        public string GlAccountCode { get; set; }
    }
}
