/*
 * Pairs ProgressViewModel with ProgressView as a step of kind Progress, sharing that view with
 * ProgressAdOfferStep.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Workflow;

public class ProgressStep : WorkflowStepBase<ProgressViewModel, ProgressView>
{
    public ProgressStep(ProgressViewModel viewModel, ProgressView userControl) : base(viewModel, userControl,
        WorkflowStep.Progress)
    {
    }
}
