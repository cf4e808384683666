using System;

namespace ProjectConstants
{
    public static class ProductStrings
    {
        /// <summary>
        /// Upgrade codes tie installer versions of one product together. Changing one separates new
        /// installs from existing ones.
        /// </summary>
        public static Guid UpgradeCodeGuidPDFCreator => new Guid("{00190582-D6FB-4770-B514-F83758FCD7A2}");
        public static Guid UpgradeCodeGuidPDFCreatorServer => new Guid("{00070886-1EFE-2B47-0A79-4950D5AA0BD8}");
        public static string ProductNamePDFCreator => "PDFCreator";
        public static string ProductNamePDFCreatorServer => "PDFCreator Server";
        /// <summary>
        /// Kept as braced strings, not Guid values.
        /// </summary>
        public static string PDFCreatorInnoSetupInstallString => "{0001B4FD-9EA3-4D90-A79E-FD14BA3AB01D}";
        public static string PDFCreatorServerInnoSetupInstallString => "{00013F71-C7FF-4118-9E0E-74CFA425B71E}";
    }
}
