/*
 * Base for workflow steps. ExecuteWorkflowStep stores the user input, runs OnStepStarted and then
 * waits until the subclass calls CompleteStep. Each run gets a new completion source, so a view
 * model can run again. RequestClosing lets a step ask the window to close without completing.
 */
using System;
using System.Threading.Tasks;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>
    /// A step's view model whose step runs until CompleteStep is called.
    /// </summary>
    public abstract class WorkflowViewModelBase : ViewModelBase, IWorkflowViewModel
    {
        /// <summary>
        /// A CompleteStep call before the first run only sets this initial source, which the run
        /// then replaces.
        /// </summary>
        private TaskCompletionSource<object> _completion = new TaskCompletionSource<object>();

        public event EventHandler ClosingRequest;

        protected UserInput UserInput { get; private set; } = new UserInput();

        public virtual bool IsStepRequired(UserInput userInput) => true;

        public async Task ExecuteWorkflowStep(UserInput userInput)
        {
            UserInput = userInput;
            // Replaced before OnStepStarted, because a step may call CompleteStep from inside it,
            // as CheckForRunningAppsViewModel does. Setting an older source would not end this
            // run.
            _completion = new TaskCompletionSource<object>();
            await OnStepStarted();
            await _completion.Task;
        }

        protected virtual Task OnStepStarted() => Task.CompletedTask;

        /// <summary>
        /// TrySetResult makes repeated calls harmless; only the first one ends the wait.
        /// </summary>
        protected void CompleteStep() => _completion.TrySetResult(null);

        protected void RequestClosing() => ClosingRequest?.Invoke(this, EventArgs.Empty);

        public virtual CloseButtonAction CloseButton() => CloseButtonAction.CloseWithWarning;
    }
}
