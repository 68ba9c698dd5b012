namespace Model.FuncaoSchema.Saida
{
    /// <summary>
    /// Result of the function that returns the XML of an electronic document.
    /// </summary>
    public class DocumentoEletronicoExportarXml
    {
        public string conteudoXml { get; set; }
    }
}
