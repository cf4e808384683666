// Stand-in for the content model of the commercial PdfToolbox SDK (not served).
// A text element is one BT…ET block of the page, a fragment one text-showing operation in it that
// shows letters; every other operation is an element of its own. Operations and letters come from
// PdfPig, the forms' operations from PDFsharp.
using System.Collections.Generic;
using System.Linq;

namespace PdfTools.FourHeights.PdfToolbox.Pdf.Content
{
    public class Text
    {
        internal Text(IEnumerable<TextFragment> fragments)
        {
            Fragments = fragments.ToList();
        }

        internal List<TextFragment> Fragments { get; }
        internal List<TextFragment> Removed { get; } = new List<TextFragment>();

        public int Count => Fragments.Count;
        public TextFragment this[int index] => Fragments[index];

        public void RemoveAt(int index)
        {
            Removed.Add(Fragments[index]);
            Fragments.RemoveAt(index);
        }
    }
}
