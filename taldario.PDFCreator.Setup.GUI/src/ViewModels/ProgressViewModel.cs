/*
 * Runs the installation as a workflow step and turns the runner's events into a bound action name
 * and a percentage. ExecuteWorkflowStep subscribes to the runner, starts RunInstall, and finishes
 * only when both the install and MinimumDisplayTimeTask are done. RunInstall copies the runner's
 * result into the shared setup status.
 */
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.Shared.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using System;
using System.Threading.Tasks;
using taldario.PDFCreator.Setup.GUI.Translations;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class ProgressViewModel : TranslatableViewModelBase<ProgressViewTranslation>, IWorkflowViewModel
    {
        public event EventHandler? ClosingRequest;

        public virtual bool ShowAdPanel { get; set; }

        private UserInput _userInput = null!;
        private readonly ISetupRunner _setupRunner;
        private readonly ISetupStatusProvider _setupStatusProvider;
        public bool IsRunning { get; private set; } = true;
        private readonly TaskCompletionSource<object?> _taskCompletionSource = new();

        private string _currentActionName = "";
        private int _progress;
        public string CurrentActionName
        {
            get => _currentActionName;
            set => SetProperty(ref _currentActionName, value);
        }

        public int Progress
        {
            get => _progress;

            private set => SetProperty(ref _progress, value);
        }

        /// <summary>
        /// Completed by default, so the step ends as soon as the install does unless a subclass
        /// supplies a longer-running task.
        /// </summary>
        public virtual Task MinimumDisplayTimeTask { get; } = Task.CompletedTask;


        public ProgressViewModel(ITranslationUpdater translationUpdater, ISetupRunner setupRunner, ISetupStatusProvider setupStatusProvider) : base(translationUpdater)
        {
            _setupRunner = setupRunner;
            _setupStatusProvider = setupStatusProvider;
        }

        public bool IsStepRequired(UserInput userInput) => true;

        public virtual async Task ExecuteWorkflowStep(UserInput userInput)
        {
            _userInput = userInput;

            _setupRunner.CurrentActionChanged += (_, action) => { CurrentActionName = action; };
            _setupRunner.ProgressPercentageChanged += (_, progress) =>
            {
                // A total of zero would divide by zero, so such updates are dropped.
                if (progress.Total == 0) return;
                // Integer division truncates: Current 3 of Total 8 gives 300 / 8 = 37.
                var percentage = (progress.Current * 100) / progress.Total;
                // Progress only ever rises, so a smaller percentage from a later report is
                // ignored.
                if (percentage > Progress)
                    Progress = percentage;
            };

            var taskInstall = RunInstall();
            await Task.WhenAll(taskInstall, MinimumDisplayTimeTask);
        }

        private async Task RunInstall()
        {
            var status = _setupStatusProvider.Status;
            // Set before the runner is awaited. If RunInstall throws, the status keeps this reason
            // and IsCompleted is not set.
            status.ExitReason = ExitReason.InstallationNotCompleted;

            var result = await _setupRunner.RunInstall(_userInput);

            status.MsiExitCode = result.ExitCode;
            status.ExitReason = result.ExitReason;
            status.ExitStatus = result.ExitStatus;
            status.IsCompleted = true;
            // Forced to 100 after the runner returns, whatever the last reported percentage was.
            Progress = 100;
            CurrentActionName = Translation.PleaseWait;
            _taskCompletionSource.SetResult(null);
        }

        public CloseButtonAction CloseButton() => CloseButtonAction.Hidden;
    }
}
