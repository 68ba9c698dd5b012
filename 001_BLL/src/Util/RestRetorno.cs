namespace Util
{
    /// <summary>
    /// Result of a RestCliente request: the response body, or the error text when situacao is Erro.
    /// </summary>
    public class RestRetorno
    {
        public string retorno { get; set; }
        public SituacaoRetorno situacao { get; set; }
    }
}
