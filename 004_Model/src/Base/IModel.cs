/*
 * Contract for records that report their key both as text and as an array.
 */
namespace Model.Base
{
    public interface IModel
    {
        string keyToString();
        object[] key();
    }
}
