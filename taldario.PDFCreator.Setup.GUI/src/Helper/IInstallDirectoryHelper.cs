/*
 * Two install-directory operations: one returns a folder path derived from the given directory,
 * the other reports access as a boolean.
 */
namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IInstallDirectoryHelper
    {
        string EnsurePDFCreatorFolder(string dir);

        bool CheckAccess(string installDirectory);
    }
}
