using System;
using taldario.PDFCreator.Setup.Shared.Interfaces;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// One id for the whole setup run.
    /// </summary>
    public class InstallIdGenerator : IInstallIdGenerator
    {
        private readonly string _installId = Guid.NewGuid().ToString();

        public string GetInstallId() => _installId;
    }
}
