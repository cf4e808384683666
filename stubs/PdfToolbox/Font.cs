// Stand-in for the content model of the commercial PdfToolbox SDK (not served).
// A text element is one BT…ET block of the page, a fragment one text-showing operation in it that
// shows letters; every other operation is an element of its own. Operations and letters come from
// PdfPig, the forms' operations from PDFsharp.
using System.Collections.Generic;
using System.Linq;
using PigLetter = UglyToad.PdfPig.Content.Letter;

namespace PdfTools.FourHeights.PdfToolbox.Pdf.Content
{
    /// <summary>
    /// Ascent and descent per unit of font size, measured on the fragment's glyphs.
    /// </summary>
    public class Font
    {
        internal Font(List<PigLetter> letters)
        {
            var sized = letters.Where(letter => letter.PointSize > 0).ToList();
            Ascent = sized.Select(l => (l.BoundingBox.Top - l.StartBaseLine.Y) / l.PointSize).DefaultIfEmpty().Max();
            Descent = sized.Select(l => (l.StartBaseLine.Y - l.BoundingBox.Bottom) / l.PointSize).DefaultIfEmpty().Max();
        }

        public double Ascent { get; }
        public double Descent { get; }
    }
}
