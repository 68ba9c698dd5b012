namespace Model.FuncaoSchema.Saida
{
    /// <summary>
    /// Result of the function that returns the XML of a carta de correção.
    /// </summary>
    public class CartaCorrecaoExportarXml
    {
        public string conteudoXml { get; set; }
    }
}
