/*
 * Business class in namespace BLL that declares no members.
 */
namespace BLL
{
    public class EdiExportacao
    {
    }
}
