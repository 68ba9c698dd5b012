// Stand-in for CrystalDecisions.Shared.CharacterSeparatedValuesFormatOptions of the Crystal
// Reports runtime, written for this project: how a CSV export wraps (Delimiter) and separates
// (SeparatorText) its fields; by default "\"" and ",".
namespace CrystalDecisions.Shared
{
    public class CharacterSeparatedValuesFormatOptions
    {
        public string Delimiter { get; set; } = "\"";
        public string SeparatorText { get; set; } = ",";
        public CsvExportMode ExportMode { get; set; }
        public CsvExportSectionsOption ReportSectionsOption { get; set; }
        public CsvExportSectionsOption GroupSectionsOption { get; set; }
    }
}
