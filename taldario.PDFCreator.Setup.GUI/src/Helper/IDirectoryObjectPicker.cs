/*
 * Runs a user picker in one call and returns its outcome as a PickerResult.
 */
using taldario.PDFCreator.Setup.GUI.Interactions;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IDirectoryObjectPicker
    {
        PickerResult InvokePickUser();
    }
}
