// Stand-in for the document model of the commercial PdfToolbox SDK (not served).
// Reads pages and their operations through PdfPig; copies pages and document data and writes
// new pages through PDFsharp.
namespace PdfTools.FourHeights.PdfToolbox.Pdf
{
    public class PageCopyOptions
    {
    }
}
