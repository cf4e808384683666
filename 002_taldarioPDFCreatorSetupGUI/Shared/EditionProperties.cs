using System;
using System.Collections.Generic;
using ProjectConstants;

namespace taldario.PDFCreator.Setup.Shared
{
    public interface IEditionProperties
    {
        string Campaign { get; }
        string EditionName { get; }
        string InstallFolderName { get; }
        bool OfferHotFolder { get; }
        bool OfferImages2Pdf { get; }
        PdfArchitectOfferOptions OfferPdfArchitect { get; }
        string InnoSetupInstallGuid { get; }
        Guid MsiUpgradeCodeGuid { get; }
        IList<Guid> InCompatibleProductsMsi { get; }
        IList<string> InCompatibleProductsInnoSetup { get; }
        PDFCreatorProductId InstallCheckProductID { get; }
    }

    /// <summary>The editions of the PDFCreator product share one product; PDFCreator Server is a product of its own.</summary>
    public abstract class PdfCreatorEditionProperties : IEditionProperties
    {
        public string Campaign => "";
        public abstract string EditionName { get; }
        public virtual string InstallFolderName => ProductStrings.ProductNamePDFCreator;
        public virtual bool OfferHotFolder => true;
        public virtual bool OfferImages2Pdf => true;
        public virtual PdfArchitectOfferOptions OfferPdfArchitect => PdfArchitectOfferOptions.Default;
        public virtual string InnoSetupInstallGuid => ProductStrings.PDFCreatorInnoSetupInstallString;
        public virtual Guid MsiUpgradeCodeGuid => ProductStrings.UpgradeCodeGuidPDFCreator;
        public virtual IList<Guid> InCompatibleProductsMsi => new[] { ProductStrings.UpgradeCodeGuidPDFCreatorServer };
        public virtual IList<string> InCompatibleProductsInnoSetup => new[] { ProductStrings.PDFCreatorServerInnoSetupInstallString };
        public abstract PDFCreatorProductId InstallCheckProductID { get; }
    }

    public class FreeEditionProperties : PdfCreatorEditionProperties
    {
        public override string EditionName => "Free";
        public override PDFCreatorProductId InstallCheckProductID => PDFCreatorProductId.PDFCreatorFree;
    }

    public class ProfessionalEditionProperties : PdfCreatorEditionProperties
    {
        public override string EditionName => "Professional";
        public override PDFCreatorProductId InstallCheckProductID => PDFCreatorProductId.PDFCreatorProfessional;
    }

    public class TerminalServerEditionProperties : PdfCreatorEditionProperties
    {
        public override string EditionName => "Terminal Server";
        public override bool OfferHotFolder => false;
        public override bool OfferImages2Pdf => false;
        public override PdfArchitectOfferOptions OfferPdfArchitect => PdfArchitectOfferOptions.None;
        public override PDFCreatorProductId InstallCheckProductID => PDFCreatorProductId.PDFCreatorTerminalServer;
    }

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
