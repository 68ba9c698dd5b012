namespace Model.Mapas
{
    /// <summary>
    /// Point of the route an electronic fence follows.
    /// </summary>
    public class PontoCercaEletronica
    {
        public double latitude { get; set; }
        public double longitude { get; set; }
    }
}
