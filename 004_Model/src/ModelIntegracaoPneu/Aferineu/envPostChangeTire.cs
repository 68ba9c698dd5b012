namespace Model.ModelIntegracaoPneu.Aferineu
{
    /// <summary>
    /// Body of the Aferineu request that swaps two tyres.
    /// </summary>
    public class envPostChangeTire
    {
        public string tire1 { get; set; }
        public string tire2 { get; set; }
        public int reason { get; set; }
    }
}
