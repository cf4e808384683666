using taldario.PDFCreator.Setup.Shared;
using System;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Workflow;

public abstract class WorkflowStepBase<TViewModel, TView> : IWorkflowStep where TViewModel : IWorkflowViewModel where TView : UserControl
{
    private readonly IWorkflowViewModel _viewModel;

    public event EventHandler ClosingRequest;

    public WorkflowStep StepId { get; }

    public UserControl WindowContent { get; }

    protected WorkflowStepBase(TViewModel viewModel, TView userControl, WorkflowStep stepId)
    {
        _viewModel = viewModel;
        WindowContent = userControl;
        // The view is bound to the view model from construction on, before the step is ever
        // executed.
        WindowContent.DataContext = _viewModel;
        StepId = stepId;
    }

    public bool IsStepRequired(UserInput userInput)
    {
        return _viewModel.IsStepRequired(userInput);
    }

    public CloseButtonAction CloseButtonAction => _viewModel.CloseButton();

    public Task ExecuteStep(UserInput userInput)
    {
        // Forwards only the handlers attached to ClosingRequest at this moment, and each call adds
        // them to the view model again.
        _viewModel.ClosingRequest += ClosingRequest;
        return _viewModel.ExecuteWorkflowStep(userInput);
    }
}
