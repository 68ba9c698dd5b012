// Stand-in for MJMCustomPrintForm, the library that registers custom paper forms on Windows
// printers, written for this project. There is no printer here, so registering a form does
// nothing.
namespace MJMCustomPrintForm
{
    public static class MJMCustomPrintForm
    {
        /// <summary>
        /// Registers a paper form on the named printer (here: nothing to do).
        /// </summary>
        public static void AddCustomPaperSize(string printerName, string paperName, float width, float height, bool valorDefault)
        {
        }

        /// <summary>
        /// Registers a paper form on the default printer (here: nothing to do).
        /// </summary>
        public static void AddCustomPaperSizeToDefaultPrinter(string paperName, float width, float height, bool valorDefault)
        {
        }
    }
}
