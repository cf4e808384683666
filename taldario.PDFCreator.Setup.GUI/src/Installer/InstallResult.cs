/*
 * Carries an install's outcome: the numeric exit code together with its ExitReason and ExitStatus.
 */
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public class InstallResult
    {
        public int ExitCode { get; set; }
        public ExitReason ExitReason { get; set; }
        public ExitStatus ExitStatus { get; set; }
    }
}
