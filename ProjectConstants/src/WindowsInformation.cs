namespace ProjectConstants
{
    public static class WindowsInformation
    {
        public static string RegkeyHklmPDFCreator => @"HKEY_LOCAL_MACHINE\SOFTWARE\taldario\PDFCreator";
        public static string RegkeyHklmPDFCreatorServer => @"HKEY_LOCAL_MACHINE\SOFTWARE\taldario\PDFCreator Server";
        /// <summary>
        /// Major 10, minor 0, build 22631, revision 3007. Each access returns a new instance.
        /// </summary>
        public static System.Version LatestTestedWindowsVersion => new System.Version(10, 0, 22631, 3007);
    }
}
