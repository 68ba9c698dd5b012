// Stand-in for CrystalDecisions.Shared.ExportOptions of the Crystal Reports runtime, written for
// this project: where and in which format ReportDocument.Export writes.
namespace CrystalDecisions.Shared
{
    public class ExportOptions
    {
        public ExportDestinationType ExportDestinationType { get; set; }
        public ExportFormatType ExportFormatType { get; set; }
        public CharacterSeparatedValuesFormatOptions ExportFormatOptions { get; set; }
        public DiskFileDestinationOptions ExportDestinationOptions { get; set; }
    }
}
