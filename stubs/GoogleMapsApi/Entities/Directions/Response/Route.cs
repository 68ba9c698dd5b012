// Stand-in for GoogleMapsApi.Entities.Directions.Response.Route of the GoogleMapsApi library,
// written for this project.
using System.Collections.Generic;

namespace GoogleMapsApi.Entities.Directions.Response
{
    public class Route
    {
        public IEnumerable<Leg> Legs { get; set; }
    }
}
