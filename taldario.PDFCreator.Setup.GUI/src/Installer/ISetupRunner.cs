/*
 * Initialises and runs the install, where RunInstall turns user input into an InstallResult.
 * Progress percentage and the current action are raised as events that carry their own data. The
 * version string, log file and MSI error code remain readable as properties.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;
using System;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public interface ISetupRunner
    {
        string VersionString { get; }

        string LogFile { get; }

        int MsiErrorCode { get; }

        void InitSetup();

        event EventHandler<ProgressEventArgs> ProgressPercentageChanged;

        event EventHandler<string> CurrentActionChanged;

        Task<InstallResult> RunInstall(UserInput userInput);
    }
}
