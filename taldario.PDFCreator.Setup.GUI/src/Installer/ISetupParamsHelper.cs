/*
 * Turns user input into a setup argument string.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public interface ISetupParamsHelper
    {
        string GetSetupArgs(UserInput userInput);
    }
}
