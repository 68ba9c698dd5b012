namespace Model.Enums
{
    /// <summary>
    /// Kind of a simple pre-invoice: fuel (CTF) or toll.
    /// </summary>
    public enum TipoNotaFiscalSimples
    {
        Combustivel = 1,
        Pedagio = 2
    }
}
