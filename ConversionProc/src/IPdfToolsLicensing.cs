/*
 * Declares a licensing step: Apply returns a success flag and ExitCode holds a settable result
 * code.
 */
using taldario.PDFCreator.Core.StartupInterface;

namespace taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing
{
    public interface IPdfToolsLicensing
    {
        ExitCode ExitCode { get; set; }

        bool Apply();
    }
}
