namespace Util
{
    /// <summary>
    /// Outcome of a RestCliente request.
    /// </summary>
    public enum SituacaoRetorno
    {
        Sucesso,
        Erro
    }
}
