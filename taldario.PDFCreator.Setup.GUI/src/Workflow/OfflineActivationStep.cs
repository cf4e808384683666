/*
 * Pairs OfflineActivationViewModel with OfflineActivationView as the workflow step of kind
 * OfflineActivation, adding no behavior of its own.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Workflow;

public class OfflineActivationStep : WorkflowStepBase<OfflineActivationViewModel, OfflineActivationView>
{
    public OfflineActivationStep(OfflineActivationViewModel viewModel, OfflineActivationView userControl) : base(viewModel,
        userControl, WorkflowStep.OfflineActivation)
    {
    }
}
