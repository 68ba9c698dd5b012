namespace Model.Enums
{
    /// <summary>
    /// Result of importing a file (RetornoProcessamentoArquivo, arquivo.ediimportacaoprocessado).
    /// A new result starts as SUCCESS.
    /// </summary>
    public enum SituacaoArquivo
    {
        SUCCESS = 0,
        WARNIGS = 1,
        ERROR = 2,
        PROCESSADO = 3,
        NAO_PROCESSADO = 4,
        IMPORTACAO_REJEITADA = 5,
        Incluido = 6,
        NaoIncluido = 7,
        ComErros = 8,
        NaoEncontrado = 9,
        Finalizado = 10,
        Erro = 11
    }
}
