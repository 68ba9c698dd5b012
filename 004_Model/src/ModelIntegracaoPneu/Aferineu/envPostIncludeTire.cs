namespace Model.ModelIntegracaoPneu.Aferineu
{
    /// <summary>
    /// Body of the Aferineu request that fits a tyre at a position.
    /// </summary>
    public class envPostIncludeTire
    {
        public int position { get; set; }
        public int reason { get; set; }
    }
}
