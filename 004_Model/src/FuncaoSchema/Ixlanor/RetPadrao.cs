namespace Model.FuncaoSchema.Ixlanor
{
    /// <summary>
    /// Result of the tracker functions that only report success or failure.
    /// </summary>
    public class RetPadrao
    {
    }
}
