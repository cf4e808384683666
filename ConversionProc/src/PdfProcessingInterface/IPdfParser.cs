/*
 * Turns a PDF file name into a ParsedFile describing the document.
 */
using taldario.PDFCreator.Conversion.Jobs.Jobs;

namespace taldario.PDFCreator.Conversion.Processing.PdfProcessingInterface
{
    public interface IPdfParser
    {
        ParsedFile ParseDocument(string pdfFile);
    }
}
