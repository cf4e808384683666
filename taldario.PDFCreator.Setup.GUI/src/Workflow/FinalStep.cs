/*
 * Two workflow steps of kind Final share FinalView: FinalStep pairs it with FinalViewModel, and
 * FreeFinalStep with FreeFinalViewModel. The same view thus presents either view model.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Workflow;

public class FinalStep : WorkflowStepBase<FinalViewModel, FinalView>
{
    public FinalStep(FinalViewModel viewModel, FinalView userControl) : base(viewModel, userControl, WorkflowStep.Final)
    {
    }
}

public class FreeFinalStep : WorkflowStepBase<FreeFinalViewModel, FinalView>
{
    public FreeFinalStep(FreeFinalViewModel viewModel, FinalView userControl) : base(viewModel, userControl, WorkflowStep.Final)
    {
    }
}
