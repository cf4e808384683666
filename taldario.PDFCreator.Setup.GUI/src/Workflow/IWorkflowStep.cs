/*
 * Each step exposes its identity and WPF content, decides from UserInput whether it runs, and
 * executes asynchronously on that same input. It can also ask for the window to close through an
 * event, and it states what the close button does.
 */
using taldario.PDFCreator.Setup.Shared;
using System;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public interface IWorkflowStep
    {
        WorkflowStep StepId { get; }

        UserControl WindowContent { get; }

        /// <summary>
        /// Takes the same UserInput that ExecuteStep receives, so a step can be skipped based on
        /// earlier answers.
        /// </summary>
        bool IsStepRequired(UserInput userInput);

        CloseButtonAction CloseButtonAction { get; }

        Task ExecuteStep(UserInput userInput);

        event EventHandler ClosingRequest;
    }
}
