/*
 * Pairs StartViewModel with StartView as the workflow step of kind Start, adding no behavior of
 * its own.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Workflow;

public class StartStep : WorkflowStepBase<StartViewModel, StartView>
{
    public StartStep(StartViewModel viewModel, StartView userControl) : base(viewModel, userControl, WorkflowStep.Start)
    {
    }
}
