namespace Model.Enums
{
    /// <summary>
    /// Kind of fiscal document (tipodocumento columns).
    /// </summary>
    public enum TipoDeDocumento
    {
        Pre_Nota_Fiscal_Simples = 40
    }
}
