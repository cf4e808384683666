/*
 * Drives one complete setup run and returns its exit reason. It first gathers install-check data,
 * starts logging and initialises the setup runner. It then builds the user input from defaults,
 * the registry and the command line, in that order, so that later sources override earlier ones.
 * Launch conditions gate the run: an interactive mode opens the main window, and any other mode
 * runs the silent installer. Afterward the log files are copied and a second install check is sent
 * with the final input.
 */
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.LaunchConditions;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.GUI
{
    public class SetupWorkflow
    {
        private readonly IEnumerable<ILaunchCondition> _launchConditions;
        private readonly IUserInputHelper _userInputHelper;
        private readonly IGuiInstallCheckRunner _guiInstallCheckRunner;
        private readonly ICommandLineHelper _commandLineHelper;
        private readonly IMainWindowLauncher _mainWindowLauncher;
        private readonly IVerySilentInstaller _verySilentInstaller;
        private readonly ILoggingHelper _loggingHelper;
        private readonly ISetupRunner _setupRunner;
        private readonly IPDFCreatorRegistryHelper _registryHelper;
        private readonly ISetupStatusProvider _setupStatusProvider;

        public SetupWorkflow(IEnumerable<ILaunchCondition> launchConditions, ISetupRunner setupRunner, IUserInputHelper userInputHelper,
            IGuiInstallCheckRunner guiInstallCheckRunner, ICommandLineHelper commandLineHelper, IMainWindowLauncher mainWindowLauncher,
            IVerySilentInstaller verySilentInstaller, ILoggingHelper loggingHelper, IPDFCreatorRegistryHelper registryHelper,
            ISetupStatusProvider setupStatusProvider)
        {
            _setupStatusProvider = setupStatusProvider;
            _launchConditions = launchConditions;
            _setupRunner = setupRunner;
            _userInputHelper = userInputHelper;
            _guiInstallCheckRunner = guiInstallCheckRunner;
            _commandLineHelper = commandLineHelper;
            _mainWindowLauncher = mainWindowLauncher;
            _verySilentInstaller = verySilentInstaller;
            _loggingHelper = loggingHelper;
            _registryHelper = registryHelper;
        }

        public ExitReason Run(string[] commandLineArgs)
        {
            // This must precede both install-check Runs because it fixes the start time used for
            // the reported duration.
            _guiInstallCheckRunner.InitializeInstallCheckData();
            _loggingHelper.InitLogging();
            _setupRunner.InitSetup();

            var userInput = _userInputHelper.GenerateDefaultUserInput();

            // This first check is sent with the default input, before the command line is read.
            _guiInstallCheckRunner.Run(userInput);

            // The registry value is set before the command line is evaluated, so an
            // InternalLicenseServerUrl argument overrides it.
            userInput.InternalLicenseServerUrl = _registryHelper.GetInternalLicenseServerUrl();

            _commandLineHelper.Evaluate(userInput, commandLineArgs);

            // Restrictions are applied after the command line, so they take precedence over the
            // arguments.
            _userInputHelper.ApplyRestrictions(userInput);

            var isInteractive = userInput.SetupMode == SetupMode.Interactive;
            var exitReason = CheckLaunchConditions(isInteractive);

            if (exitReason.IsSuccess())
            {
                // Only Interactive opens the window. Both Silent and VerySilent take the silent
                // installer path.
                if (isInteractive)
                {
                    exitReason = _mainWindowLauncher.LaunchMainWindow(userInput);
                }
                else
                {
                    // The async install is blocked on synchronously. Its result is written into
                    // the shared status here so that the second install check reports it.
                    exitReason = _verySilentInstaller.Run(userInput).GetAwaiter().GetResult();
                    _setupStatusProvider.Status.ExitReason = exitReason;
                }
            }

            // This runs even when a launch condition failed, so logs are copied for every outcome.
            _loggingHelper.CopyLogFilesToFolder(userInput, exitReason, _setupRunner.LogFile);

            _guiInstallCheckRunner.Run(userInput);

            return exitReason;
        }

        private ExitReason CheckLaunchConditions(bool isInteractive)
        {
            // Conditions are checked in enumeration order and the first failing one ends the loop,
            // so later conditions are not checked. An empty set returns Success.
            foreach (var launchCondition in _launchConditions)
            {
                var exitReason = launchCondition.CheckCondition(isInteractive);
                if (!exitReason.IsSuccess())
                    return exitReason;
            }

            return ExitReason.Success;
        }
    }
}
