/*
 * Evaluates the setup's command-line arguments against a UserInput passed in; nothing is returned.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI
{
    public interface ICommandLineHelper
    {
        void Evaluate(UserInput userInput, string[] args);
    }
}
