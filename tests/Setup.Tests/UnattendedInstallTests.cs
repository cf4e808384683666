/*
 * Unattended runs that end at, or pass, the license check, and runs that end at the install folder
 * and service logon checks. One test also checks directly the property string that
 * SetupParamsHelper builds for the installer from a user input.
 */
using Moq;
using ProjectConstants;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Interfaces;
using Xunit;

namespace Setup.Tests
{
    public class UnattendedInstallTests
    {
        /// <summary>
        /// The key where the Server edition test finds and stores its license values.
        /// </summary>
        private static readonly string Key = WindowsInformation.RegkeyHklmPDFCreatorServer;

        [Fact]
        public void LicensedEditionWithAKey_StopsBecauseTheLicenseServerRefuses_AndInstallsNothing()
        {
            using var setup = new SetupRun(PDFCreatorProductId.PDFCreatorProfessional);

            var exitReason = setup.Run("/VerySilent", "/Dir=" + setup.Folder, "/LicenseKey=ABCDE-FGHIJ-KLMNO-PQRST-UVWXY-Z0123");

            // Without /DeferLicenseCheck the well-formed key is refused, and the run stops before
            // the installer and writes no Campaign value.
            Assert.Equal(ExitReason.ExitBecauseLicenseCheckFailed, exitReason);
            Assert.Equal(ExitReason.ExitBecauseLicenseCheckFailed, setup.Metrics[1].ExitReason);
            Assert.Equal("", setup.InstallerLog);
            Assert.DoesNotContain(setup.Registry.Values.Keys, k => k.EndsWith("|Campaign"));
        }

        [Theory]
        [InlineData("ABCDE-FGHIJ", ExitReason.ExitBecauseLicenseCheckFailed)]
        [InlineData("ABCDE-FGHIJ-KLMNO-PQRST-UVWXY-Z0123", ExitReason.Success)]
        public void DeferredLicenseCheck_ChecksTheKeysFormAndStoresAWellFormedKey(string key, ExitReason expected)
        {
            using var setup = new SetupRun(PDFCreatorProductId.PDFCreatorServer);
            setup.Registry.SetValue(Key, "LSA", "old activation");

            // With /DeferLicenseCheck only the key's form is checked: two groups fail and six
            // groups pass.
            var exitReason = setup.Run("/VerySilent", "/Dir=" + setup.Folder, "/DeferLicenseCheck", "/PDFCreatorServerLicenseKey=" + key);

            Assert.Equal(expected, exitReason);
            var stored = expected == ExitReason.Success;
            // A passing key is stored without its dashes, the old LSA activation is deleted, a
            // deferral time ending in "Z" is written and the installer gets DEFER_LICENSE_CHECK. A
            // failing key leaves LSA in place and writes none of these.
            Assert.Equal(stored ? "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123" : null, setup.Registry.GetValue(Key, "LicenseKey", null));
            Assert.Equal(!stored, setup.Registry.Values.ContainsKey(Key + "|LSA"));
            // Read with an empty default, the comparison is false both for an empty value and for
            // a missing one.
            Assert.Equal(stored, ((string)setup.Registry.GetValue(Key, "LicenseCheckDeferredAt", ""))?.EndsWith("Z") == true);
            Assert.Equal(stored, setup.InstallerLog.Contains("DEFER_LICENSE_CHECK=\"1\""));
        }

        [Fact]
        public void InstallFolderThatCannotBeWritten_StopsTheSetup()
        {
            using var setup = new SetupRun(PDFCreatorProductId.PDFCreatorFree);

            // The run stops with this reason before the installer runs, and the metric carries the
            // same reason.
            Assert.Equal(ExitReason.ExitBecauseUserCouldNotWriteToInstallDir, setup.Run("/VerySilent", "/Dir=/proc/PDFCreator"));
            Assert.Equal(ExitReason.ExitBecauseUserCouldNotWriteToInstallDir, setup.Metrics[1].ExitReason);
            Assert.Equal("", setup.InstallerLog);
        }

        [Fact]
        public void FailedServiceLogon_StopsTheSetup()
        {
            using var setup = new SetupRun(PDFCreatorProductId.PDFCreatorFree);
            // Only these exact credentials are set to fail, and Verify proves the switches reached
            // the logon check unchanged.
            setup.Logon.Setup(l => l.CanLogon(@"DOMAIN\svc", "secret")).Returns(false);

            var exitReason = setup.Run("/VerySilent", "/Dir=" + setup.Folder, @"/ServiceUsername=DOMAIN\svc", "/ServicePassword=secret");

            Assert.Equal(ExitReason.ExitBecauseServiceLogonCheckFailed, exitReason);
            Assert.Equal(ExitReason.ExitBecauseServiceLogonCheckFailed, setup.Metrics[1].ExitReason);
            setup.Logon.Verify(l => l.CanLogon(@"DOMAIN\svc", "secret"));
        }

        [Fact]
        public void SetupParams_HoldEveryValueOfTheUserInput()
        {
            var architect = new Mock<IPdfArchitectHelper>();
            architect.Setup(a => a.GetInstalledPdfArchitectVersion()).Returns(new System.Version(8, 1));
            var userInput = new UserInput
            {
                InstallDirectory = @"C:\Program Files\PDFCreator", LanguageIso2LetterCode = "de", LicenseKey = "KEY",
                ProxySettings = { ProxyAddress = "proxy:8080", ProxyUsername = "user", ProxyPassword = "p\"w" },
                ServiceUsername = "svc", ServicePassword = "pw", InternalLicenseServerUrl = "http://localhost/ls",
                DeferLicensingServiceStart = true, DesktopShortcutIsSelected = false, HotFolderIsSelected = false
            };

            // The expected output lists the properties in a fixed order, each quoted, with a quote
            // inside a value doubled as in p""w, and a true DeferLicensingServiceStart written as
            // 1. The installed IPdfArchitectHelper version appears as 8.1, and ADDLOCAL holds the
            // edition's features but neither the desktop shortcut nor the hot folder, both of
            // which are unselected.
            var args = new SetupParamsHelper(new ProfessionalEditionProperties(), architect.Object).GetSetupArgs(userInput);

            Assert.Equal("INSTALLDIR=\"C:\\Program Files\\PDFCreator\" LANGUAGEISO2LETTERCODE=\"de\" LICENSEKEY=\"KEY\" PROXYNAME=\"proxy:8080\" " +
                         "PROXYUSERNAME=\"user\" PROXYPASSWORD=\"p\"\"w\" SERVICEUSERNAME=\"svc\" SERVICEPASSWORD=\"pw\" " +
                         "INTERNALLICENSESERVERURL=\"http://localhost/ls\" DEFER_LICENSING_SERVICE_START=\"1\" " +
                         "PDFARCHITECT_ALREADY_INSTALLED_VERSION=\"8.1\" EDITION=\"Professional\" PDFCREATORPRODUCTID=\"11\" " +
                         "ADDLOCAL=\"MAINPROGRAM,PDFTOOLS,PRINTERHELPER,CheckInstall,GroupPolicyFiles,LICENSE_CHECK,LICENSE_MANAGEMENT_SERVICE,PDFARCHITECT,IMAGES2PDF\"",
                args);
        }
    }
}
