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
}
