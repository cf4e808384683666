/*
 * Pairs ServiceConfigViewModelTerminalServer with ServiceConfigView as a step of kind
 * ServiceConfig, sharing that view with ServiceConfigStepServer.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Workflow;

public class ServiceConfigStepTerminalServer : WorkflowStepBase<ServiceConfigViewModelTerminalServer, ServiceConfigView>
{
    public ServiceConfigStepTerminalServer(ServiceConfigViewModelTerminalServer viewModel, ServiceConfigView userControl)
        : base(viewModel, userControl, WorkflowStep.ServiceConfig)
    {
    }
}
