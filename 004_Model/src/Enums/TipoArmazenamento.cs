namespace Model.Enums
{
    /// <summary>
    /// Where a file's content is kept.
    /// </summary>
    public enum TipoArmazenamento
    {
        BancoDados = 1
    }
}
