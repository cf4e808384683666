// Stand-in for the document model of the commercial PdfToolbox SDK (not served).
// Reads pages and their operations through PdfPig; copies pages and document data and writes
// new pages through PDFsharp.
namespace PdfTools.FourHeights.PdfToolbox.Pdf
{
    public struct Conformance
    {
        public Conformance(int version)
        {
            Version = version;
        }

        /// <summary>
        /// PDF version times ten, as 17 for PDF 1.7.
        /// </summary>
        public int Version { get; }
    }
}
