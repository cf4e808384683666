/*
 * Stores settings and later restores them; neither call takes or returns data, so the stored state
 * lives in the implementation.
 */
namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface ISettingsBackup
    {
        void StoreSettings();

        void RestoreSettings();
    }
}
