/*
 * Creates a default UserInput and applies restrictions to an existing one.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI
{
    public interface IUserInputHelper
    {
        UserInput GenerateDefaultUserInput();
        void ApplyRestrictions(UserInput userInput);
    }
}
