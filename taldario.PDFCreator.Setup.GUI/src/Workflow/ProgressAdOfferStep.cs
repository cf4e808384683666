/*
 * Pairs ProgressAdOfferViewModel with ProgressView as a step of kind Progress; ProgressStep uses
 * the same view and kind.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Workflow;

public class ProgressAdOfferStep : WorkflowStepBase<ProgressAdOfferViewModel, ProgressView>
{
    public ProgressAdOfferStep(ProgressAdOfferViewModel viewModel, ProgressView userControl) : base(viewModel, userControl, WorkflowStep.Progress)
    {
    }
}
