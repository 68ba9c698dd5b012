namespace Model.Enums
{
    /// <summary>
    /// State of an occurrence e-mail in its queue: waiting, being built, queued for delivery or failed.
    /// </summary>
    public enum SituacaoEmailOcorrenciaFilaEmail
    {
        PENDENTE = 1,
        PROCESSANDO = 2,
        SUCESSO = 3,
        EXCECAO = 4
    }
}
