using ProjectConstants;

namespace taldario.PDFCreator.Setup.Shared
{
    public class FreeEditionProperties : PdfCreatorEditionProperties
    {
        public override string EditionName => "Free";
        public override PDFCreatorProductId InstallCheckProductID => PDFCreatorProductId.PDFCreatorFree;
    }
}
