// Stand-in for the document model of the commercial PdfToolbox SDK (not served).
// Reads pages and their operations through PdfPig; copies pages and document data and writes
// new pages through PDFsharp.
using PdfSharp.Pdf;

namespace PdfTools.FourHeights.PdfToolbox.Pdf
{
    public class FileReference
    {
        internal FileReference(PdfItem item)
        {
            Item = item;
        }

        internal PdfItem Item { get; }

        public static FileReference Copy(Document document, FileReference fileReference)
        {
            return new FileReference(ObjectCopy.Copy(document, fileReference.Item));
        }
    }
}
