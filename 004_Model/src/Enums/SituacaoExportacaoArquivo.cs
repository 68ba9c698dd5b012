namespace Model.Enums
{
    /// <summary>
    /// Delivery state of an export row and of each file attached to it.
    /// </summary>
    public enum SituacaoExportacaoArquivo
    {
        Pendente = 0,
        ENVIADO_PARA_OUTRO_LOCAL = 1,
        CANCELADO = 2
    }
}
