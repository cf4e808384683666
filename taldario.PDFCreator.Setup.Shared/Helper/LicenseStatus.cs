namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class LicenseStatus
    {
        public bool LicenseIsValid { get; set; }
        public string StatusString { get; set; } = "";
        public string Campaign { get; set; } = "";
    }
}
