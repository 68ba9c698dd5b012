namespace Model.Enums
{
    /// <summary>
    /// What an import did with a document: Normal (included) or Atualizado (already there).
    /// </summary>
    public enum SituacaoDocumento
    {
        Normal = 1,
        Atualizado = 2
    }
}
