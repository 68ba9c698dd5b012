namespace Model.Enums
{
    /// <summary>
    /// Files generated for a document of a pre-export.
    /// </summary>
    public enum TipoDocumentoGerarPreDocumento
    {
        PDF = 1,
        XML = 2,
        PDF_XML = 3,
        TEXTO = 4
    }
}
