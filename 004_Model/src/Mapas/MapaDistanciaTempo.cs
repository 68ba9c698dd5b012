namespace Model.Mapas
{
    /// <summary>
    /// Road distance (km) and time (s) between two points, or the error of the look-up.
    /// </summary>
    public class MapaDistanciaTempo
    {
        public double distancia { get; set; }
        public int tempo { get; set; }
        public string erro { get; set; }
    }
}
