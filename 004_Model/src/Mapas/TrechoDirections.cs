namespace Model.Mapas
{
    /// <summary>
    /// Leg of a route: distance in metres, duration in seconds.
    /// </summary>
    public class TrechoDirections
    {
        public ValorDirections distance { get; set; }
        public ValorDirections duration { get; set; }
    }
}
