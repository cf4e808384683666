/*
 * Mirrors the run-related part of IWorkflowStep without id or content: a required check and
 * execution on UserInput, a closing event, and the close button action exposed as a method rather
 * than a property.
 */
using System;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public interface IWorkflowViewModel
    {
        event EventHandler ClosingRequest;

        bool IsStepRequired(UserInput userInput);

        Task ExecuteWorkflowStep(UserInput userInput);

        CloseButtonAction CloseButton();
    }
}
