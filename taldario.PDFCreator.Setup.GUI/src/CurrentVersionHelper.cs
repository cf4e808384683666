/*
 * Derives the application version from the setup runner's version string and formats it in three
 * textual forms. A version string that fails to parse falls back to an empty Version, so the
 * formatters never throw on bad input.
 */
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.Shared.Helper;
using System;

namespace taldario.PDFCreator.Setup.GUI
{
    public class CurrentVersionHelper : ICurrentVersionHelper
    {
        private readonly ISetupRunner _setupRunner;

        public CurrentVersionHelper(ISetupRunner setupRunner)
        {
            _setupRunner = setupRunner;
        }

        public Version GetApplicationVersion()
        {
            try
            {
                // Any failure, including a null or malformed string, returns new Version(), whose
                // Major and Minor are 0 and whose Build and Revision are -1.
                return new Version(_setupRunner.VersionString);
            }
            catch
            {
                return new Version();
            }
        }

        public string FormatWithTwoDigits()
        {
            var version = GetApplicationVersion();
            return $"{version.Major}.{version.Minor}";
        }

        public string FormatWithThreeDigits()
        {
            var version = GetApplicationVersion();
            return $"{version.Major}.{version.Minor}.{version.Build}";
        }

        public string FormatWithBuildNumber()
        {
            var version = GetApplicationVersion();
            return $"v{version.Major}.{version.Minor}.{version.Build}.{version.Revision}";
        }
    }
}
