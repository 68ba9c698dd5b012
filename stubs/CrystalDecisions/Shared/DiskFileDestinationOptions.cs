// Stand-in for CrystalDecisions.Shared.DiskFileDestinationOptions of the Crystal Reports
// runtime, written for this project: the file an export writes.
namespace CrystalDecisions.Shared
{
    public class DiskFileDestinationOptions
    {
        public string DiskFileName { get; set; }
    }
}
