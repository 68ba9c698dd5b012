namespace Model.Mapas
{
    /// <summary>
    /// Delivery point of a route; ordem is its place in the optimised route.
    /// </summary>
    public class PontoRoteirizacaoTrajeto
    {
        public double latitude { get; set; }
        public double longitude { get; set; }
        public int ordem { get; set; }
        public OrigemRoteirizacaoTrajeto origem { get; set; }
    }
}
