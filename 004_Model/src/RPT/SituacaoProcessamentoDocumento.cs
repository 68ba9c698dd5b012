namespace Model.RPT
{
    /// <summary>
    /// State of one generated report. Error has the same value as SituacaoProcessamento.Error.
    /// </summary>
    public enum SituacaoProcessamentoDocumento
    {
        ObtidoSucesso = 0,
        Error = 1
    }
}
