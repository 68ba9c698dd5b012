namespace Model.Mapas
{
    /// <summary>
    /// Start of a delivery route; destino marks a route that ends back at it.
    /// </summary>
    public class OrigemRoteirizacaoTrajeto
    {
        public double latitude { get; set; }
        public double longitude { get; set; }
        public bool destino { get; set; }
    }
}
