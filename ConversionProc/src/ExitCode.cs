/*
 * Two exit outcomes; by declaration order Ok is 0 and Error is 1.
 */
namespace taldario.PDFCreator.Core.StartupInterface
{
    public enum ExitCode
    {
        Ok,
        Error
    }
}
