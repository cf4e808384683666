namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface ITerminalServerDetection
    {
        bool IsTerminalServer();
        bool IsWindowsEnterpriseMultiSession();
    }
}
