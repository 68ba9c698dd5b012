namespace Model.RPT
{
    /// <summary>
    /// State of a print request. Error has the same value as SituacaoProcessamentoDocumento.Error.
    /// </summary>
    public enum SituacaoProcessamento
    {
        ObtidoSucesso = 0,
        Error = 1,
        ObtidaInformacao = 2
    }
}
