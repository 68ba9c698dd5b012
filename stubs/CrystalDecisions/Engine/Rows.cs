// Stand-in for CrystalDecisions.CrystalReports.Engine.Rows of the Crystal Reports runtime,
// written for this project: the number of records the last export wrote.
namespace CrystalDecisions.CrystalReports.Engine
{
    public class Rows
    {
        public int Count { get; internal set; }
    }
}
