using System;

namespace taldario.PDFCreator.Setup.Shared.Interfaces
{
    public interface IPdfArchitectHelper
    {
        /// <summary>
        /// Null where PDF Architect is not installed.
        /// </summary>
        Version GetInstalledPdfArchitectVersion();

        bool IsLatestVersionIsInstalled();
    }
}
