using System;
using System.Collections.Generic;
using ProjectConstants;

namespace taldario.PDFCreator.Setup.Shared
{
    public class ServerEditionProperties : PdfCreatorEditionProperties
    {
        public override string EditionName => "Server";
        public override string InstallFolderName => ProductStrings.ProductNamePDFCreatorServer;
        public override bool OfferHotFolder => false;
        public override bool OfferImages2Pdf => false;
        public override PdfArchitectOfferOptions OfferPdfArchitect => PdfArchitectOfferOptions.None;
        public override string InnoSetupInstallGuid => ProductStrings.PDFCreatorServerInnoSetupInstallString;
        public override Guid MsiUpgradeCodeGuid => ProductStrings.UpgradeCodeGuidPDFCreatorServer;
        public override IList<Guid> InCompatibleProductsMsi => new[] { ProductStrings.UpgradeCodeGuidPDFCreator };
        public override IList<string> InCompatibleProductsInnoSetup => new[] { ProductStrings.PDFCreatorInnoSetupInstallString };
        public override PDFCreatorProductId InstallCheckProductID => PDFCreatorProductId.PDFCreatorServer;
    }
}
