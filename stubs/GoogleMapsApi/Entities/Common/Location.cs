// Stand-in for GoogleMapsApi.Entities.Common.Location of the GoogleMapsApi library, written for
// this project: a point in degrees.
namespace GoogleMapsApi.Entities.Common
{
    public class Location
    {
        public Location(double lat, double lng)
        {
            Latitude = lat;
            Longitude = lng;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
