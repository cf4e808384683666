/*
 * Holds one page character for the token parser with its fragment index, transformed box and
 * fragment line height; index -1 means no fragment.
 */
using PdfTools.FourHeights.PdfToolbox.Geometry.Real;

namespace taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing.PdfParser
{
    public class ParserStateCharacter
    {
        public char Content { get; set; }
        public int TextFragmentIndex { get; set; } = -1;
        public Quadrilateral CharacterPosition { get; set; }
        public double FragmentLineHeight { get; set; }
    }
}
