// Stand-in for PdfCopy.AddDocument(PdfReader) of iTextSharp, which the served package
// iTextSharp.LGPLv2.Core lacks; written for this project. It hands on to the package's own
// GetImportedPage and AddPage.
namespace iTextSharp.text.pdf
{
    public static class PdfCopyExtensoes
    {
        /// <summary>
        /// Appends every page of the reader, in order, to the copy.
        /// </summary>
        public static void AddDocument(this PdfCopy copia, PdfReader reader)
        {
            for (int pagina = 1; pagina <= reader.NumberOfPages; pagina++)
            {
                copia.AddPage(copia.GetImportedPage(reader, pagina));
            }
        }
    }
}
