namespace Logger.DAL.Mapping
{
    /// <summary>
    /// Marks an entity mapping that ContextLogger registers.
    /// </summary>
    public interface IMapping
    {
    }
}
