namespace DAL.Mapping.Base
{
    /// <summary>
    /// Marks an entity mapping that the Context registers.
    /// </summary>
    public interface IMapping
    {
    }
}
