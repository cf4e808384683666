/*
 * Pairs TrialExpiredViewModel with TrialExpiredView as the workflow step of kind TrialExpired,
 * with no added behavior.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Workflow;

public class TrialExpiredStep : WorkflowStepBase<TrialExpiredViewModel, TrialExpiredView>
{
    public TrialExpiredStep(TrialExpiredViewModel viewModel, TrialExpiredView userControl) : base(viewModel, userControl,
        WorkflowStep.TrialExpired)
    {
    }
}
