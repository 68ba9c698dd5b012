namespace Model.FuncaoSchema.Saida
{
    /// <summary>
    /// Result of the function that creates a waybill from an invoice XML.
    /// </summary>
    public class ConhecimentoImportarXml
    {
    }
}
