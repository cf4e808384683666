/*
 * Four kinds an update change can be classed as.
 */
namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public enum UpdateChangeType
    {
        Incompatible,
        Feature,
        Bugfix,
        Other
    }
}
