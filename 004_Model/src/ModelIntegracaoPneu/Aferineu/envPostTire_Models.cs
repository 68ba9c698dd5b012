namespace Model.ModelIntegracaoPneu.Aferineu
{
    /// <summary>
    /// Body of the Aferineu request that registers a tyre model.
    /// </summary>
    public class envPostTire_Models
    {
        public string name { get; set; }
        public envPostTire_ModelsTire_Brand tire_brand { get; set; }
    }
}
