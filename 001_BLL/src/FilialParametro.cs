namespace BLL
{
    /// <summary>
    /// Has no members; holds no branch parameter behaviour.
    /// </summary>
    public class FilialParametro
    {
    }
}
