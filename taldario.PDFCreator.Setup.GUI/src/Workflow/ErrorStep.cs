/*
 * Workflow step of kind Error that pairs ErrorViewModel with ErrorView. It implements IErrorStep
 * by passing ShowError to that same view model and returning its task unchanged, so callers await
 * the view model's handling.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;
using taldario.PDFCreator.Setup.Shared;
using System;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Workflow;

public class ErrorStep : WorkflowStepBase<ErrorViewModel, ErrorView>, IErrorStep
{
    private readonly ErrorViewModel _viewModel;

    public ErrorStep(ErrorViewModel viewModel, ErrorView userControl) : base(viewModel, userControl, WorkflowStep.Error)
    {
        _viewModel = viewModel;
    }

    public Task ShowError(Exception exception)
    {
        return _viewModel.ShowError(exception);
    }
}
