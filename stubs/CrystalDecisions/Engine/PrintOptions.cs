// Stand-in for CrystalDecisions.CrystalReports.Engine.PrintOptions of the Crystal Reports
// runtime, written for this project: it holds the print settings it is given.
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class PrintOptions
    {
        public PaperSize PaperSize { get; set; }
        public PaperOrientation PaperOrientation { get; set; }
        public string PrinterName { get; set; }
    }
}
