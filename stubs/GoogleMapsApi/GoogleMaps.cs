// Stand-in for GoogleMapsApi.GoogleMaps of the GoogleMapsApi library, written for this project:
// only the directions engine.
namespace GoogleMapsApi
{
    public static class GoogleMaps
    {
        private static readonly DirectionsEngine directions = new DirectionsEngine();

        public static DirectionsEngine Directions { get { return directions; } }
    }
}
