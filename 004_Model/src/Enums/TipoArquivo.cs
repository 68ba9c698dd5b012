namespace Model.Enums
{
    /// <summary>
    /// Kind of a file of a queued export.
    /// </summary>
    public enum TipoArquivo
    {
        XML = 1
    }
}
