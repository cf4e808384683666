/*
 * Checks one launch condition, given whether setup runs interactively, and returns an ExitReason.
 */
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.LaunchConditions
{
    public interface ILaunchCondition
    {
        ExitReason CheckCondition(bool isInteractive);
    }
}
