/*
 * Sets up logging, exposes the log file name, and copies log files using the user input, the exit
 * reason and the path of the MSI log.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface ILoggingHelper
    {
        string LogFilename { get; }

        void CopyLogFilesToFolder(UserInput userInput, ExitReason exitReason, string msiLogFile);

        void InitLogging();
    }
}
