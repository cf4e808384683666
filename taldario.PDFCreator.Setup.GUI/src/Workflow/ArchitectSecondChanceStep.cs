/*
 * Pairs ArchitectSecondChanceViewModel with ArchitectSecondChanceView as a workflow step of kind
 * Task, the same kind as ArchitectBusinessStep.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Workflow;

public class ArchitectSecondChanceStep : WorkflowStepBase<ArchitectSecondChanceViewModel, ArchitectSecondChanceView>
{
    public ArchitectSecondChanceStep(ArchitectSecondChanceViewModel viewModel, ArchitectSecondChanceView userControl) :
        base(viewModel, userControl, WorkflowStep.Task)
    {
    }
}
