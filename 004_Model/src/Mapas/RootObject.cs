using System.Collections.Generic;

namespace Model.Mapas
{
    /// <summary>
    /// Reply of the directions service: status, error_message and the routes found.
    /// </summary>
    public class RootObject
    {
        public string status { get; set; }
        public string error_message { get; set; }
        public List<RotaDirections> routes { get; set; }
    }
}
