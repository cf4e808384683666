namespace ProjectConstants
{
    public static class SessionPropertyName
    {
        public const string Edition = "EDITION";
        public const string PdfArchitectAlreadyInstalledVersion = "PDFARCHITECT_ALREADY_INSTALLED_VERSION";
        public const string TrialExpireDate = "TrialExpireDate";
        public const string InstallDir = "INSTALLDIR";

        public const string CustomIniFile = "INIFILE";
        public const string PrinterNameList = "PRINTERNAMELIST";

        public const string ProxyName = "PROXYNAME";
        public const string ProxyUserName = "PROXYUSERNAME";
        public const string ProxyPassword = "PROXYPASSWORD";

        public const string ServiceUsername = "SERVICEUSERNAME";
        public const string ServicePassword = "SERVICEPASSWORD";
        public const string DisableLicensingService = "DISABLE_LICENSING_SERVICE";

        public const string WixSharpRuntimeData = "WIXSHARP_RUNTIME_DATA";
        public const string UpdateCode = "UPDATECODE";
        public const string LicenseKey = "LICENSEKEY";
        public const string DeferLicenseCheck = "DEFER_LICENSE_CHECK";
        public const string DeferLicensingServiceStart = "DEFER_LICENSING_SERVICE_START";
        public const string NoInstallCheck = "NOINSTALLCHECK";

        public const string PdfCreatorProductId = "PDFCREATORPRODUCTID";
        public const string PdfCreatorProductVersion = "PDFCREATORPRODUCTVERSION";
        public const string LanguageIso2Code = "LANGUAGEISO2LETTERCODE";
        public const string Campaign = "CAMPAIGN";
        /// <summary>
        /// The value comes from nameof, so it is "ProductName", which is also a standard Windows
        /// Installer property.
        /// </summary>
        public const string ProductName = nameof(ProductName);
        public const string UpdatePrinter = "UPDATEPRINTER";
        public const string RegLicense = "REG_LICENSE";
        public const string RegLsa = "REG_LSA";
        public const string DontRevokeLicense = "DONTREVOKELICENSE";

        public const string PdfCreatorServerServiceStatus = "PDFCREATOR_SERVER_SERVICE_STATUS";
        /// <summary>
        /// The field name omits "TICKS", but the stored key includes it.
        /// </summary>
        public const string SetupStartTime = "SETUP_START_TIME_TICKS";

        public const string InternalLicenseServerUrl = "INTERNALLICENSESERVERURL";
        public const string RegProxyName = "REG_PROXYNAME";
        public const string RegProxyUserName = "REG_PROXYUSERNAME";
        public const string RegProxyPassword = "REG_PROXYPASSWORD";
        public const string RegInternalLicenseServerUrl = "REG_INTERNALLICENSESERVERURL";
    }
}
