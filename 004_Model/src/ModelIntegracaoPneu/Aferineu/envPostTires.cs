namespace Model.ModelIntegracaoPneu.Aferineu
{
    /// <summary>
    /// Body of the Aferineu request that registers a tyre.
    /// </summary>
    public class envPostTires
    {
        public string number { get; set; }
        public envPostTiresOrganization organization { get; set; }
        public object car { get; set; }
        public envPostTiresTire_Status tire_status { get; set; }
        public envPostTiresTire_Model tire_model { get; set; }
        public int? position { get; set; }
        public string dot { get; set; }
        public object grooves { get; set; }
    }
}
