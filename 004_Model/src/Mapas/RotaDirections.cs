using System.Collections.Generic;

namespace Model.Mapas
{
    /// <summary>
    /// Route of the directions reply: one leg between each two points.
    /// </summary>
    public class RotaDirections
    {
        public List<TrechoDirections> legs { get; set; }
    }
}
