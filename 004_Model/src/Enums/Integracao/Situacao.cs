namespace Model.Enums.Integracao
{
    /// <summary>
    /// Processing state of an integration document (DocumentoIntegracao.situacao).
    /// </summary>
    public enum Situacao
    {
    }
}
