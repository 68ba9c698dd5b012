namespace Logger.Util.Constants.Servicos
{
    /// <summary>
    /// Constants of the registered services.
    /// </summary>
    public static class Servico
    {
    }
}
