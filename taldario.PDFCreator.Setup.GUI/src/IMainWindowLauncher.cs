/*
 * Shows the setup's main window for a UserInput and returns an ExitReason.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI
{
    public interface IMainWindowLauncher
    {
        ExitReason LaunchMainWindow(UserInput userInput);
    }
}
