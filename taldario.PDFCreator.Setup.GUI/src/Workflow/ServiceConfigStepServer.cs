/*
 * Pairs ServiceConfigViewModelServer with ServiceConfigView as a step of kind ServiceConfig, the
 * same view ServiceConfigStepTerminalServer uses.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Workflow;

public class ServiceConfigStepServer : WorkflowStepBase<ServiceConfigViewModelServer, ServiceConfigView>
{
    public ServiceConfigStepServer(ServiceConfigViewModelServer viewModel, ServiceConfigView userControl)
        : base(viewModel, userControl, WorkflowStep.ServiceConfig)
    {
    }
}
