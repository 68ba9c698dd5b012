namespace Model.FuncaoSchema.Saida
{
    /// <summary>
    /// Result row of the function that lists documents to send to Servmot; id is the
    /// ServmotExportacaoArquivo row.
    /// </summary>
    public class ServmotBuscaDocumentos
    {
        public long id { get; set; }
    }
}
