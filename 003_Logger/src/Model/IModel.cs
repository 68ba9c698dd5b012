/*
 * Entities implementing this expose their key values as an object array.
 */
namespace Logger.Model
{
 public interface IModel
 {
   object[] key();
 }
}
