/*
 * Runs the very silent install for a UserInput asynchronously, giving its ExitReason.
 */
using System.Threading.Tasks;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI
{
    public interface IVerySilentInstaller
    {
        Task<ExitReason> Run(UserInput userInput);
    }
}
