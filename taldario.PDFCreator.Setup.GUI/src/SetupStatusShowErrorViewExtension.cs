/*
 * Maps the setup's exit status to success or failure for showing an error view.
 */
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI
{
    public static class SetupStatusShowErrorViewExtension
    {
        public static bool InstalledSuccessfully(this SetupStatus setupStatus)
        {
            // Only ExitWithError and ExitBecauseProfileUpdateFound count as failures. Every other
            // status, including the default value, counts as success.
            switch (setupStatus.ExitStatus)
            {
                case ExitStatus.ExitWithError:
                case ExitStatus.ExitBecauseProfileUpdateFound:
                    return false;
                default:
                    return true;
            }
        }
    }
}
