/*
 * Builds a parser set up with the sequences that open and close a parameter.
 */
namespace taldario.PDFCreator.Conversion.Processing.PdfProcessingInterface
{
    public interface IPdfParserFactory
    {
        IPdfParser BuildPdfParser(string parameterOpenSequence, string parameterCloseSequence);
    }
}
