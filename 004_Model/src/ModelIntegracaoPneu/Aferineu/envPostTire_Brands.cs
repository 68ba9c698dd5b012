namespace Model.ModelIntegracaoPneu.Aferineu
{
    /// <summary>
    /// Body of the Aferineu request that registers a tyre brand.
    /// </summary>
    public class envPostTire_Brands
    {
        public string name { get; set; }
    }
}
