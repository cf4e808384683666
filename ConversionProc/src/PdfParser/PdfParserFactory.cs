/*
 * Creates a PdfParser for the given opening and closing sequences; each call returns a new,
 * independent parser instance.
 */
using taldario.PDFCreator.Conversion.Processing.PdfProcessingInterface;

namespace taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing.PdfParser
{
    public class PdfParserFactory : IPdfParserFactory
    {
        public IPdfParser BuildPdfParser(string parameterOpenSequence, string parameterCloseSequence)
        {
            return new PdfParser(parameterOpenSequence, parameterCloseSequence);
        }
    }
}
