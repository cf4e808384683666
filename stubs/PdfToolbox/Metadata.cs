// Stand-in for the document model of the commercial PdfToolbox SDK (not served).
// Reads pages and their operations through PdfPig; copies pages and document data and writes
// new pages through PDFsharp.
using PdfSharp.Pdf;

namespace PdfTools.FourHeights.PdfToolbox.Pdf
{
    public class Metadata
    {
        internal Metadata(PdfDictionary info, PdfItem stream)
        {
            Info = info;
            Stream = stream;
        }

        internal PdfDictionary Info { get; }
        internal PdfItem Stream { get; }

        public static Metadata Copy(Document document, Metadata metadata)
        {
            return new Metadata((PdfDictionary)ObjectCopy.Copy(document, metadata.Info), ObjectCopy.Copy(document, metadata.Stream));
        }
    }
}
