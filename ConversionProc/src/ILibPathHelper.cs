namespace taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing
{
    /// <summary>
    ///     PDF Tools use a native library, which has to be added into the path environment.
    /// </summary>
    public interface ILibPathHelper
    {
        void AddPlatformLibPath();
    }
}
