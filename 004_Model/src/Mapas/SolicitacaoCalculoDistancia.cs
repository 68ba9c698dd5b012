namespace Model.Mapas
{
    /// <summary>
    /// One point of a route whose distances are calculated, in sequence order.
    /// </summary>
    public class SolicitacaoCalculoDistancia
    {
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int trajeto { get; set; }
        public int sequencia { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
    }
}
