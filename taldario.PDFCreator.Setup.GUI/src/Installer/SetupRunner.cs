/*
 * Wraps the setup engine behind IWixSharpSetup for the workflow. The constructor relays the
 * engine's action and progress events as this runner's own events. RunInstall builds the installer
 * arguments from the user input, starts the install on a worker thread and waits for the engine's
 * SetupComplete event before it reads the exit code. That code becomes an InstallResult: zero and
 * the reboot-required code count as success, the user-exit code as cancelled, and any other code
 * as an error. InitSetup passes straight through to the engine.
 */
using System;
using System.Threading.Tasks;
using NLog;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    /// <summary>
    /// Runs the install through the Windows Installer engine and passes its actions and progress
    /// on.
    /// </summary>
    public class SetupRunner : ISetupRunner
    {
        /// <summary>
        /// Windows Installer uses this code for a finished install that needs a restart, so
        /// RunInstall treats it as success.
        /// </summary>
        private const int ErrorSuccessRebootRequired = 3010;
        private const int ErrorInstallUserExit = 1602;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IWixSharpSetup _wixSharpSetup;
        private readonly ISetupParamsHelper _setupParamsHelper;

        public SetupRunner(IWixSharpSetup wixSharpSetup, ISetupParamsHelper setupParamsHelper)
        {
            _wixSharpSetup = wixSharpSetup;
            _setupParamsHelper = setupParamsHelper;
            // Both handlers ignore their event arguments. They read the current action name and
            // progress position from the engine at the moment each event fires.
            _wixSharpSetup.ActionStarted += (_, _) => CurrentActionChanged?.Invoke(this, _wixSharpSetup.CurrentActionName);
            _wixSharpSetup.ProgressChanged += (_, _) => ProgressPercentageChanged?.Invoke(this,
                new ProgressEventArgs(_wixSharpSetup.ProgressCurrentPosition, _wixSharpSetup.ProgressTotal));
        }

        public string VersionString => _wixSharpSetup.ProductVersion;
        public string LogFile => _wixSharpSetup.LogFile;
        public int MsiErrorCode => _wixSharpSetup.MsiErrorCode;

        public event EventHandler<ProgressEventArgs> ProgressPercentageChanged;
        public event EventHandler<string> CurrentActionChanged;

        public void InitSetup() => _wixSharpSetup.InitSetup();

        public async Task<InstallResult> RunInstall(UserInput userInput)
        {
            // RunContinuationsAsynchronously keeps the code after await completion.Task from
            // running inside the engine's SetupComplete handler, on whatever thread raised that
            // event.
            var completion = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            EventHandler complete = (_, _) => completion.TrySetResult(null);
            // The handler is attached before StartInstall, so a completion raised while the
            // install is starting is not missed.
            _wixSharpSetup.SetupComplete += complete;
            try
            {
                var msiParams = _setupParamsHelper.GetSetupArgs(userInput);
                // StartInstall runs on the thread pool so the caller's thread stays free. The next
                // await then waits for SetupComplete, which may already have set the completion
                // source.
                await Task.Run(() => _wixSharpSetup.StartInstall(msiParams));
                await completion.Task;
            }
            finally
            {
                // The handler is removed in finally, so neither a failing start nor repeated runs
                // leave handlers attached to the engine.
                _wixSharpSetup.SetupComplete -= complete;
            }

            var exitCode = _wixSharpSetup.MsiErrorCode;
            Logger.Info($"The installer ended with {exitCode}");
            // Example: 3010 gives Success. 1602 gives InstallationNotCompleted with Cancelled. Any
            // other nonzero code, say 5, gives InstallationNotCompleted with ExitWithError.
            if (exitCode == 0 || exitCode == ErrorSuccessRebootRequired)
                return new InstallResult { ExitCode = exitCode, ExitReason = ExitReason.Success, ExitStatus = ExitStatus.Success };

            return new InstallResult
            {
                ExitCode = exitCode,
                ExitReason = ExitReason.InstallationNotCompleted,
                ExitStatus = exitCode == ErrorInstallUserExit ? ExitStatus.Cancelled : ExitStatus.ExitWithError
            };
        }
    }
}
