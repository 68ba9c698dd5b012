// Stand-in for GoogleMapsApi.Entities.Directions.Request.DirectionsRequest of the GoogleMapsApi
// library, written for this project: points are "lat,lng" texts.
namespace GoogleMapsApi.Entities.Directions.Request
{
    public class DirectionsRequest
    {
        public string ApiKey { get; set; }
        public string Origin { get; set; }
        public string Destination { get; set; }
        public string[] Waypoints { get; set; }
        public bool OptimizeWaypoints { get; set; }
        public TravelMode TravelMode { get; set; }
    }
}
