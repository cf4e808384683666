// Stand-in for the content model of the commercial PdfToolbox SDK (not served).
// A text element is one BT…ET block of the page, a fragment one text-showing operation in it that
// shows letters; every other operation is an element of its own. Operations and letters come from
// PdfPig, the forms' operations from PDFsharp.
namespace PdfTools.FourHeights.PdfToolbox.Pdf.Content
{
    public class IccBasedColorSpace
    {
        internal IccBasedColorSpace(PdfSharp.Pdf.PdfItem item)
        {
            Item = item;
        }

        internal PdfSharp.Pdf.PdfItem Item { get; }

        public static IccBasedColorSpace Copy(Document document, IccBasedColorSpace colorSpace)
        {
            return new IccBasedColorSpace(ObjectCopy.Copy(document, colorSpace.Item));
        }
    }
}
