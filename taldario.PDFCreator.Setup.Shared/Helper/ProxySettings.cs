namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class ProxySettings
    {
        public string ProxyAddress { get; set; } = "";
        public string ProxyUsername { get; set; } = "";
        public string ProxyPassword { get; set; } = "";
    }
}
