namespace Model.Enums.EdiImportacao
{
    /// <summary>
    /// Status of an imported pre-invoice: Aprovado goes on to processing, ComErro waits for review.
    /// </summary>
    public enum Status
    {
        Aprovado = 1,
        ComErro = 2
    }
}
