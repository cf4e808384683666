using System;
using System.Linq;
using taldario.PDFCreator.Setup.Shared.Interfaces;
using WixSharpHelpers;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class PdfArchitectHelper : IPdfArchitectHelper
    {
        private readonly UninstallEntries _uninstallEntries;

        public PdfArchitectHelper(UninstallEntries uninstallEntries)
        {
            _uninstallEntries = uninstallEntries;
        }

        public Version GetInstalledPdfArchitectVersion()
        {
            return UninstallEntry.LatestVersion(_uninstallEntries.Read()
                .Where(entry => entry.DisplayName.StartsWith("PDF Architect", StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// A Major of 9 or higher counts as latest.
        /// </summary>
        public bool IsLatestVersionIsInstalled() => GetInstalledPdfArchitectVersion()?.Major >= 9;
    }
}
