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
    public class TextElement : ContentElement
    {
        internal TextElement(Content source, IEnumerable<IGraphicsStateOperation> operations, Text text)
            : base(source, operations)
        {
            Text = text;
        }

        public Text Text { get; }

        /// <summary>
        /// A removed fragment is replaced by a move of the text position by its advance.
        /// </summary>
        internal override void Write(Stream stream)
        {
            foreach (var operation in Operations)
            {
                var fragment = Text.Removed.FirstOrDefault(removed => removed.Operation == operation);
                if (fragment == null)
                    operation.Write(stream);
                else
                    fragment.WriteAdvance(stream);
            }
        }
    }
}
