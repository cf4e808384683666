namespace taldario.PDFCreator.Setup.GUI.Helper
{
    /// <summary>
    /// The changes of one released version.
    /// </summary>
    public class ReleaseInfo
    {
    }
}
