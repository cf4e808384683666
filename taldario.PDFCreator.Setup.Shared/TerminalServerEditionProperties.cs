using ProjectConstants;

namespace taldario.PDFCreator.Setup.Shared
{
    public class TerminalServerEditionProperties : PdfCreatorEditionProperties
    {
        public override string EditionName => "Terminal Server";
        public override bool OfferHotFolder => false;
        public override bool OfferImages2Pdf => false;
        public override PdfArchitectOfferOptions OfferPdfArchitect => PdfArchitectOfferOptions.None;
        public override PDFCreatorProductId InstallCheckProductID => PDFCreatorProductId.PDFCreatorTerminalServer;
    }
}
