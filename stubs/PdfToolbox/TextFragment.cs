// Stand-in for the content model of the commercial PdfToolbox SDK (not served).
// A text element is one BT…ET block of the page, a fragment one text-showing operation in it that
// shows letters; every other operation is an element of its own. Operations and letters come from
// PdfPig, the forms' operations from PDFsharp.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using PdfTools.FourHeights.PdfToolbox.Geometry.Real;
using UglyToad.PdfPig.Graphics.Operations;
using UglyToad.PdfPig.Graphics.Operations.TextShowing;
using PigLetter = UglyToad.PdfPig.Content.Letter;

namespace PdfTools.FourHeights.PdfToolbox.Pdf.Content
{
    public class TextFragment
    {
        private readonly List<PigLetter> _letters;

        internal TextFragment(IGraphicsStateOperation operation, List<PigLetter> letters)
        {
            Operation = operation;
            _letters = letters;
            Text = string.Concat(letters.Select(letter => letter.Value));
            FontSize = letters.Select(letter => letter.PointSize).DefaultIfEmpty().Max();
            Font = new Font(letters);
            BoundingBox = new Rectangle(letters.Min(l => l.StartBaseLine.X), letters.Min(l => l.StartBaseLine.Y));
        }

        internal IGraphicsStateOperation Operation { get; }

        public string Text { get; }
        public double FontSize { get; }
        public Font Font { get; }

        /// <summary>
        /// The bounding box is already in page coordinates.
        /// </summary>
        public AffineTransform Transform => AffineTransform.Identity;

        public Rectangle BoundingBox { get; }

        internal void WriteAdvance(Stream stream)
        {
            var advance = _letters.Count == 0 || FontSize <= 0
                ? 0
                : Math.Sqrt(Math.Pow(_letters.Last().EndBaseLine.X - _letters[0].StartBaseLine.X, 2) +
                            Math.Pow(_letters.Last().EndBaseLine.Y - _letters[0].StartBaseLine.Y, 2)) * 1000 / FontSize;
            var prefix = Operation switch
            {
                MoveToNextLineShowText _ => "T*\n",
                MoveToNextLineShowTextWithSpacing spacing => string.Format(CultureInfo.InvariantCulture,
                    "{0} Tw\n{1} Tc\nT*\n", spacing.WordSpacing, spacing.CharacterSpacing),
                _ => ""
            };
            var bytes = Encoding.ASCII.GetBytes(prefix + string.Format(CultureInfo.InvariantCulture, "[{0:0.###}] TJ\n", -advance));
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
