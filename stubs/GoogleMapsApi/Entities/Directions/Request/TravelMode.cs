// Stand-in for GoogleMapsApi.Entities.Directions.Request.TravelMode of the GoogleMapsApi library,
// written for this project.
namespace GoogleMapsApi.Entities.Directions.Request
{
    public enum TravelMode
    {
        Driving
    }
}
