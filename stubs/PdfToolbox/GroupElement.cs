// Stand-in for the content model of the commercial PdfToolbox SDK (not served).
// A text element is one BT…ET block of the page, a fragment one text-showing operation in it that
// shows letters; every other operation is an element of its own. Operations and letters come from
// PdfPig, the forms' operations from PDFsharp.
using System.Linq;
using UglyToad.PdfPig.Graphics.Operations;

namespace PdfTools.FourHeights.PdfToolbox.Pdf.Content
{
    /// <summary>
    /// A form; this stand-in does not ungroup, so no page holds one.
    /// </summary>
    public class GroupElement : ContentElement
    {
        private GroupElement(Content source) : base(source, Enumerable.Empty<IGraphicsStateOperation>())
        {
        }

        public Group Group { get; } = new Group();

        public static GroupElement CopyWithoutContent(Document document, GroupElement element)
        {
            return new GroupElement(element.Source);
        }
    }
}
