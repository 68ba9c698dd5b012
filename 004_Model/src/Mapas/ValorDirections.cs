namespace Model.Mapas
{
    /// <summary>
    /// Value of a distance or a duration of a leg.
    /// </summary>
    public class ValorDirections
    {
        public int value { get; set; }
    }
}
