namespace Logger.DAL.Extensoes
{
    /// <summary>
    /// Extensions of the Logger's data access.
    /// </summary>
    public static class Extensao
    {
    }
}
