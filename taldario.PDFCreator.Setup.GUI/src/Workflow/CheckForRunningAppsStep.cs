/*
 * Pairs CheckForRunningAppsViewModel with CheckRunningAppsView as the workflow step of kind
 * RunningApps, adding no behavior of its own.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Workflow;

public class CheckForRunningAppsStep : WorkflowStepBase<CheckForRunningAppsViewModel, CheckRunningAppsView>
{
    public CheckForRunningAppsStep(CheckForRunningAppsViewModel viewModel, CheckRunningAppsView userControl) : base(viewModel,
        userControl, WorkflowStep.RunningApps)
    {
    }
}
