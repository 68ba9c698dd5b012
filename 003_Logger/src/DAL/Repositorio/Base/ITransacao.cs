namespace Logger.DAL.Repositorio.Base
{
    /// <summary>
    /// The transaction the Logger repositories share.
    /// </summary>
    public interface ITransacao : DAL.ITransacao
    {
    }
}
