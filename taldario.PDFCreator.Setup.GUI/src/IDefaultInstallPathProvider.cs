/*
 * Supplies the default install directory as a path string.
 */
namespace taldario.PDFCreator.Setup.GUI
{
    public interface IDefaultInstallPathProvider
    {
        string GetPath();
    }
}
