// Stand-ins for enums of CrystalDecisions.Shared of the Crystal Reports runtime, written for this
// project, with only the values BLL names (PaperSize is only cast from printer paper numbers).
namespace CrystalDecisions.Shared
{
    public enum ExportDestinationType
    {
        DiskFile
    }

    public enum ExportFormatType
    {
        CharacterSeparatedValues,
        PortableDocFormat
    }

    public enum CsvExportMode
    {
        Standard
    }

    public enum CsvExportSectionsOption
    {
        ExportIsolated
    }

    public enum PaperOrientation
    {
        DefaultPaperOrientation = 0
    }

    public enum PaperSize
    {
    }
}
