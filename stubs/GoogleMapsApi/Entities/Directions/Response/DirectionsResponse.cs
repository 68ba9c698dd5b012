// Stand-in for GoogleMapsApi.Entities.Directions.Response.DirectionsResponse of the GoogleMapsApi
// library, written for this project: the status text, its error message and the routes.
using System.Collections.Generic;

namespace GoogleMapsApi.Entities.Directions.Response
{
    public class DirectionsResponse
    {
        public string StatusStr { get; set; }
        public string ErrorMessage { get; set; }
        public List<Route> Routes { get; set; }
    }
}
