namespace Model.ModelIntegracaoPneu.Aferineu
{
    /// <summary>
    /// Body of the Aferineu request that registers a vehicle.
    /// </summary>
    public class envPostCars
    {
        public string plate { get; set; }
        public string kilometer { get; set; }
        public string prefix { get; set; }
        public envPostCarsCar_Type car_type { get; set; }
    }
}
