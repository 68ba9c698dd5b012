namespace Model.RPT
{
    /// <summary>
    /// Output of a report: PDF, or text (fields one per line).
    /// </summary>
    public enum tipoGeracao
    {
        PDF = 0,
        TEXTO = 1
    }
}
