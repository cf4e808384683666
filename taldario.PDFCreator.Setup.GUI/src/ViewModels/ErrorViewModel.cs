/*
 * Shows a failure. The workflow never picks this step on its own, because IsStepRequired is always
 * false. ShowError loads the exception message and records an error exit. A command opens the log
 * file, and the close button closes without a warning.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class ErrorViewModel : WorkflowViewModelBase
    {
        private readonly ISetupStatusProvider _setupStatusProvider;

        public ErrorViewModel(ISetupStatusProvider setupStatusProvider, ILoggingHelper loggingHelper)
        {
            _setupStatusProvider = setupStatusProvider;
            // The log file name is read each time the command runs, not when the view model is
            // built.
            LogCommand = new DelegateCommand(_ => UrlOpenCommand.Open(loggingHelper.LogFilename));
        }

        public string ErrorMessage { get; private set; } = "";
        public ICommand LogCommand { get; }

        public override bool IsStepRequired(UserInput userInput) => false;

        /// <summary>
        /// Marks the setup as failed; a run that had no failure reason yet ends with CriticalError.
        /// </summary>
        public Task ShowError(Exception exception)
        {
            ErrorMessage = exception.Message;
            RaisePropertyChanged(nameof(ErrorMessage));
            _setupStatusProvider.Status.ExitStatus = ExitStatus.ExitWithError;
            // An existing failure reason is kept. Only a success reason is replaced, so the first
            // recorded cause remains.
            if (_setupStatusProvider.Status.ExitReason.IsSuccess())
                _setupStatusProvider.Status.ExitReason = ExitReason.CriticalError;
            return Task.CompletedTask;
        }

        public override CloseButtonAction CloseButton() => CloseButtonAction.Close;
    }
}
