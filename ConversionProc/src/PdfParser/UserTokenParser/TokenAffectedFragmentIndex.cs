/*
 * Pairs a text element index with a text fragment index; plain instances compare by reference.
 */
namespace taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing.PdfParser.UserTokenParser
{
    public class TokenAffectedFragmentIndex
    {
        public int TextElementIndex { get; set; }
        public int TextFragmentIndex { get; set; }
    }
}
