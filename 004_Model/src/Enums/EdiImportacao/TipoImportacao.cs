namespace Model.Enums.EdiImportacao
{
    /// <summary>
    /// Kind of receipts a CTF import reads: fuel-card receipts or toll receipts.
    /// </summary>
    public enum TipoImportacao
    {
        CTF = 1,
        Pedagio = 2
    }
}
