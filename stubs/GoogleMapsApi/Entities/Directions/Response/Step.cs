// Stand-in for GoogleMapsApi.Entities.Directions.Response.Step of the GoogleMapsApi library,
// written for this project.
namespace GoogleMapsApi.Entities.Directions.Response
{
    public class Step
    {
        public OverviewPolyline PolyLine { get; set; }
    }
}
