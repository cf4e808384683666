/*
 * Pairs ArchitectBusinessViewModel with ArchitectBusinessView as a workflow step of kind Task,
 * adding nothing beyond WorkflowStepBase.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Workflow;

public class ArchitectBusinessStep : WorkflowStepBase<ArchitectBusinessViewModel, ArchitectBusinessView>
{
    public ArchitectBusinessStep(ArchitectBusinessViewModel viewModel, ArchitectBusinessView userControl) :
        base(viewModel, userControl, WorkflowStep.Task)
    {
    }
}
