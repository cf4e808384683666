// Stand-in for the document model of the commercial PdfToolbox SDK (not served).
// Reads pages and their operations through PdfPig; copies pages and document data and writes
// new pages through PDFsharp.
using PdfSharp.Pdf;

namespace PdfTools.FourHeights.PdfToolbox.Pdf.Navigation
{
    public class ViewerSettings
    {
        internal ViewerSettings(PdfItem pageMode, PdfItem pageLayout, PdfItem preferences)
        {
            PageMode = pageMode;
            PageLayout = pageLayout;
            Preferences = preferences;
        }

        internal PdfItem PageMode { get; }
        internal PdfItem PageLayout { get; }
        internal PdfItem Preferences { get; }

        public static ViewerSettings Copy(Document document, ViewerSettings settings)
        {
            return new ViewerSettings(settings.PageMode, settings.PageLayout, ObjectCopy.Copy(document, settings.Preferences));
        }
    }
}
