namespace Model.Enums
{
    /// <summary>
    /// Generation state of a pre-export and of each of its documents.
    /// </summary>
    public enum SituacaoPreDocumento
    {
        Gerando = 1,
        Gerado = 2,
        ProblemaGeracao = 3
    }
}
