/*
 * A workflow step that can also display an exception asynchronously.
 */
using System;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public interface IErrorStep : IWorkflowStep
    {
        Task ShowError(Exception exception);
    }
}
