using System;
using System.Collections.Generic;
using ProjectConstants;

namespace taldario.PDFCreator.Setup.Shared
{
    /// <summary>
    /// The editions of the PDFCreator product share one product; PDFCreator Server is a product of
    /// its own.
    /// </summary>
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
}
