namespace Logger.Util.Enums
{
    /// <summary>
    /// Kind of a manutencao.logservico entry, stored as its number.
    /// </summary>
    public enum TipoLog
    {
        Erro = 1,
        Debug = 2
    }

    /// <summary>
    /// State of a registered service.
    /// </summary>
    public enum Status
    {
        Parado = 0,
        Executando = 1,
        ComErro = 2
    }

    /// <summary>
    /// Type a service parameter's text is converted to.
    /// </summary>
    public enum FormatoCampo
    {
        Varchar = 1,
        Integer = 2,
        Boolean = 3,
        Numeric = 4,
        DateTime = 5,
        Bigint = 6
    }
}
