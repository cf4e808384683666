/*
 * Wraps an MSI setup that is initialised and then started with an MSI parameter string. Its events
 * are plain EventHandler and carry no data. Listeners therefore read the current action, progress
 * position, total, error code and log file from the properties when an event fires.
 */
using System;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IWixSharpSetup
    {
        /// <summary>
        /// The only settable property; every other member is read-only.
        /// </summary>
        bool IsCurrentlyInstalled { get; set; }
        string CurrentActionName { get; }
        int ProgressCurrentPosition { get; }
        string ProductVersion { get; }
        string LogFile { get; }
        int MsiErrorCode { get; }
        int ProgressTotal { get; }

        void StartInstall(string msiParams);

        void InitSetup();

        event EventHandler ActionStarted;

        event EventHandler ProgressChanged;

        event EventHandler SetupComplete;
    }
}
