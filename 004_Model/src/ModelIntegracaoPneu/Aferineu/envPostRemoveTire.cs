namespace Model.ModelIntegracaoPneu.Aferineu
{
    /// <summary>
    /// Body of the Aferineu request that removes a tyre.
    /// </summary>
    public class envPostRemoveTire
    {
        public int reason { get; set; }
    }
}
