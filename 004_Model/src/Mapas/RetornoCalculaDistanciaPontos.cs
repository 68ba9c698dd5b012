namespace Model.Mapas
{
    /// <summary>
    /// Distance (km) and time (s) from the previous point of the route to this one.
    /// </summary>
    public class RetornoCalculaDistanciaPontos
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int trajeto { get; set; }
        public int sequencia { get; set; }
        public int ordem { get; set; }
        public double distancia { get; set; }
        public int tempo { get; set; }
        public string erro { get; set; }
    }
}
