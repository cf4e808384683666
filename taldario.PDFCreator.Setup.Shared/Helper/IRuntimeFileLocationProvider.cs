namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IRuntimeFileLocationProvider
    {
        string MsiFilePath { get; }
    }
}
