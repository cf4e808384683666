using ProjectConstants;

namespace taldario.PDFCreator.Setup.Shared
{
    public class ProfessionalEditionProperties : PdfCreatorEditionProperties
    {
        public override string EditionName => "Professional";
        public override PDFCreatorProductId InstallCheckProductID => PDFCreatorProductId.PDFCreatorProfessional;
    }
}
