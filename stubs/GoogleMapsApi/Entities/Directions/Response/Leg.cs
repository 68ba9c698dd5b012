// Stand-in for GoogleMapsApi.Entities.Directions.Response.Leg of the GoogleMapsApi library,
// written for this project.
using System.Collections.Generic;
using GoogleMapsApi.Entities.Common;

namespace GoogleMapsApi.Entities.Directions.Response
{
    public class Leg
    {
        public Location EndLocation { get; set; }
        public IEnumerable<Step> Steps { get; set; }
    }
}
