// Stand-in for the content model of the commercial PdfToolbox SDK (not served).
// A text element is one BT…ET block of the page, a fragment one text-showing operation in it that
// shows letters; every other operation is an element of its own. Operations and letters come from
// PdfPig, the forms' operations from PDFsharp.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UglyToad.PdfPig.Graphics.Operations;

namespace PdfTools.FourHeights.PdfToolbox.Pdf.Content
{
    public class ContentElement
    {
        internal ContentElement(Content source, IEnumerable<IGraphicsStateOperation> operations)
        {
            Source = source;
            Operations = operations.ToList();
        }

        internal Content Source { get; }
        internal List<IGraphicsStateOperation> Operations { get; }

        public static ContentElement Copy(Document document, ContentElement element)
        {
            return element is TextElement text
                ? new TextElement(element.Source, element.Operations, new Text(text.Text.Fragments))
                : new ContentElement(element.Source, element.Operations);
        }

        internal virtual void Write(Stream stream)
        {
            foreach (var operation in Operations)
                operation.Write(stream);
        }
    }
}
