// Stand-in for the document model of the commercial PdfToolbox SDK (not served).
// Reads pages and their operations through PdfPig; copies pages and document data and writes
// new pages through PDFsharp.
using PdfSharp.Pdf;
using PdfTools.FourHeights.PdfToolbox.Geometry.Real;

namespace PdfTools.FourHeights.PdfToolbox.Pdf
{
    public class Page
    {
        internal Page(Document document, UglyToad.PdfPig.Content.Page pigPage, PdfPage sharpPage)
        {
            Size = new Size(pigPage.MediaBox.Bounds.Width, pigPage.MediaBox.Bounds.Height);
            Content = new Content.Content(this, pigPage);
            SharpPage = sharpPage;
        }

        private Page(Size size, PdfPage sourcePage)
        {
            Size = size;
            Content = new Content.Content(null, null);
            SourcePage = sourcePage;
        }

        public Size Size { get; }
        public Content.Content Content { get; }
        internal PdfPage SharpPage { get; }

        /// <summary>
        /// The page of another document that this page is a copy of.
        /// </summary>
        internal PdfPage SourcePage { get; }

        public static Page Create(Document document, Size size)
        {
            return new Page(size, null);
        }

        internal static Page CopyOf(Page page)
        {
            return new Page(page.Size, page.SharpPage ?? page.SourcePage);
        }
    }
}
