using System;
using System.Linq;
using SystemInterface.Microsoft.Win32;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// Reads the Windows product options and edition from the registry.
    /// </summary>
    public class TerminalServerDetection : ITerminalServerDetection
    {
        private const string ProductOptions = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\ProductOptions";
        private const string CurrentVersion = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";
        private readonly IRegistry _registry;

        public TerminalServerDetection(IRegistry registry)
        {
            _registry = registry;
        }

        /// <summary>
        /// A server (not a workstation) whose product suite has remote desktop services for several
        /// users.
        /// </summary>
        public bool IsTerminalServer()
        {
            var productType = _registry.GetValue(ProductOptions, "ProductType", null) as string ?? "WinNT";
            var suite = _registry.GetValue(ProductOptions, "ProductSuite", null) as string[] ?? Array.Empty<string>();
            return productType != "WinNT" && suite.Contains("Terminal Server") && !suite.Contains("Single User TS");
        }

        public bool IsWindowsEnterpriseMultiSession()
            => string.Equals(_registry.GetValue(CurrentVersion, "EditionID", null) as string, "ServerRdsh", StringComparison.OrdinalIgnoreCase);
    }
}
