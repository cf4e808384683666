/*
 * Runs the whole setup workflow through SetupRun, one edition at a time. It checks the exit
 * reason, the properties given to the installer, and the setup log named after the exit reason. It
 * also checks the two install-check metrics sent to both senders, and which launch conditions each
 * edition registers and in what order.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Moq;
using ProjectConstants;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.LaunchConditions;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using WixSharpHelpers;
using Xunit;

namespace Setup.Tests
{
    public class SetupWorkflowTests
    {
        [Fact]
        public void VerySilent_FreeEdition_InstallsWithTheSwitchesAndSendsBothInstallChecks()
        {
            using var setup = new SetupRun(PDFCreatorProductId.PDFCreatorFree);
            var dir = Path.Combine(setup.Folder, "PDFCreator");

            // "/Components=hotfolder", given in lower case, appears as HOTFOLDER in ADDLOCAL and
            // as HotFolder in the metric; ADDLOCAL here asks for no DESKTOP_SHORTCUT.
            var exitReason = setup.Run("/VerySilent", $"/dir={dir}", "/Lang=de", "/Components=hotfolder", "/NoIcons", "/LicenseKey=ABCDE");

            Assert.Equal(ExitReason.Success, exitReason);
            var log = setup.InstallerLog;
            Assert.Contains($"INSTALLDIR=\"{dir}\"", log);
            Assert.Contains("LANGUAGEISO2LETTERCODE=\"de\"", log);
            Assert.Contains("ADDLOCAL=\"MAINPROGRAM,PDFTOOLS,PRINTERHELPER,CheckInstall,GroupPolicyFiles,HOTFOLDER\"", log);
            Assert.Contains("Installing HOTFOLDER", log);
            // Exactly one setup log is written, and its name ends in the exit reason.
            Assert.Single(Directory.GetFiles(setup.LogFolder, "PDFCreatorSetup_2*_Success.log"));
            setup.Beacon.Verify(s => s.Send(It.IsAny<InstallCheckMetric>(), It.IsAny<ProxySettings>()), Times.Exactly(2));

            // Both metrics go through Sender and Beacon, and the second one holds the outcome of
            // the run.
            Assert.Equal(2, setup.Metrics.Count);
            var last = setup.Metrics[1];
            Assert.Equal((SetupMode.VerySilent, ExitReason.Success, "PDFCreatorFree", "de"), (last.SetupMode, last.ExitReason, last.Product, last.LanguageIso2LetterCode));
            Assert.Equal(new[] { "HotFolder" }, last.AdditionalComponents);
            Assert.True(last.PdfArchitectUnselected);
            Assert.Null(last.PdfArchitectInstalledVersion);
            Assert.False(last.PdfArchitectLatestAlreadyInstalled);
        }

        [Fact]
        public void DefaultsComeFromTheRegistryAndTheEditionsRestrictionsClearWhatItDoesNotOffer()
        {
            using var setup = new SetupRun(PDFCreatorProductId.PDFCreatorTerminalServer);
            // No /Lang switch or server URL switch is given, so the language and the license
            // server URL come from these values under the product key.
            setup.Registry.SetValue(WindowsInformation.RegkeyHklmPDFCreator, "SetupLanguage", "fr");
            setup.Registry.SetValue(WindowsInformation.RegkeyHklmPDFCreator, "InternalLicenseServerUrl", "http://127.0.0.1:1/license");

            var exitReason = setup.Run("/Silent", "/DeferLicenseCheck", "/Dir=" + setup.Folder);

            Assert.Equal(ExitReason.Success, exitReason);
            Assert.Contains("LANGUAGEISO2LETTERCODE=\"fr\"", setup.InstallerLog);
            Assert.Contains("INTERNALLICENSESERVERURL=\"http://127.0.0.1:1/license\"", setup.InstallerLog);
            // This edition's features add the license check, the license management service and
            // the desktop shortcut.
            Assert.Contains("ADDLOCAL=\"MAINPROGRAM,PDFTOOLS,PRINTERHELPER,CheckInstall,GroupPolicyFiles,LICENSE_CHECK,LICENSE_MANAGEMENT_SERVICE,DESKTOP_SHORTCUT\"", setup.InstallerLog);
            Assert.Equal(SetupMode.Silent, setup.Metrics[1].SetupMode);
        }

        [Fact]
        public void DefaultLanguage_IsTheUiCultureWhereTheProductKeyHoldsNoSetupLanguage()
        {
            using var setup = new SetupRun(PDFCreatorProductId.PDFCreatorFree);
            // Writing any value under the key makes FakeRegistry return the caller's default for
            // the missing SetupLanguage instead of null, as it does for an existing key that lacks
            // a value.
            setup.Registry.SetValue(WindowsInformation.RegkeyHklmPDFCreator, "InternalLicenseServerUrl", "");

            var userInput = setup.Container.GetInstance<IUserInputHelper>().GenerateDefaultUserInput();

            Assert.Equal(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, userInput.LanguageIso2LetterCode);
        }

        [Fact]
        public void TheFirstFailingLaunchConditionStopsTheSetup_LogsAreCopiedAndBothInstallChecksSent()
        {
            using var setup = new SetupRun(PDFCreatorProductId.PDFCreatorFree);
            // Two conditions could fail here: the MSI product under the upgrade code, at version
            // 999.0, is newer than the setup, and the second entry targets the
            // incompatible-program check. The older-version check comes earlier in the fixed order
            // and ends the run with CriticalError.
            setup.Uninstall.Products[ProductStrings.UpgradeCodeGuidPDFCreator] = "{11111111-2222-3333-4444-555555555555}";
            setup.Uninstall.Entries.Add(new UninstallEntry { KeyName = "{11111111-2222-3333-4444-555555555555}", DisplayName = "PDFCreator", DisplayVersion = "999.0" });
            setup.Uninstall.Entries.Add(new UninstallEntry { KeyName = ProductStrings.PDFCreatorServerInnoSetupInstallString + "_is1", DisplayName = "PDFCreator Server" });

            var exitReason = setup.Run("/VerySilent", "/Dir=" + setup.Folder);

            Assert.Equal(ExitReason.CriticalError, exitReason);
            // The installer never runs, one log is named for CriticalError, and in a very silent
            // run no message reaches the invoker.
            Assert.Equal("", setup.InstallerLog);
            Assert.Single(Directory.GetFiles(setup.LogFolder, "*_CriticalError.log"));
            Assert.Equal(ExitReason.CriticalError, setup.Metrics.Last().ExitReason);
            setup.Beacon.Verify(s => s.Send(It.IsAny<InstallCheckMetric>(), It.IsAny<ProxySettings>()), Times.Exactly(2));
            setup.Invoker.VerifyNoOtherCalls();
        }

        [Fact]
        public void Interactive_LaunchesTheMainWindowAndReturnsItsExitReason()
        {
            using var setup = new SetupRun(PDFCreatorProductId.PDFCreatorFree);
            // Without /Silent or /VerySilent the mode is Interactive, and Run returns whatever the
            // main window reports.
            setup.MainWindow.Setup(m => m.LaunchMainWindow(It.IsAny<taldario.PDFCreator.Setup.GUI.Workflow.UserInput>())).Returns(ExitReason.InstallationNotCompleted);

            Assert.Equal(ExitReason.InstallationNotCompleted, setup.Run("/Dir=" + setup.Folder));
            setup.MainWindow.Verify(m => m.LaunchMainWindow(It.Is<taldario.PDFCreator.Setup.GUI.Workflow.UserInput>(u => u.SetupMode == SetupMode.Interactive)));
        }

        [Theory]
        [InlineData(PDFCreatorProductId.PDFCreatorFree, 7)]
        [InlineData(PDFCreatorProductId.PDFCreatorProfessional, 6)]
        [InlineData(PDFCreatorProductId.PDFCreatorServer, 5)]
        public void LaunchConditionsAreRegisteredInTheirFixedOrder(PDFCreatorProductId edition, int count)
        {
            using var setup = new SetupRun(edition);
            var order = new[]
            {
                typeof(IsSupportedArchitectureLaunchCondition), typeof(DoNotInstallOlderVersionLaunchCondition),
                typeof(IncompatibleProgramIsInstalledLaunchCondition), typeof(DoNotInstallOnTerminalServerLaunchCondition),
                typeof(DoNotInstallOnEnterpriseMultiSessionLaunchCondition), typeof(ShutdownPDFCreatorStandbyLaunchCondition),
                typeof(PreLoadBannersLaunchCondition)
            };

            // Where(registered.Contains) keeps the fixed order restricted to the registered types.
            // Equality with the list as registered means each type appears once, in that order,
            // with no other type registered. The free edition registers all seven.
            var registered = setup.Container.GetAllInstances<ILaunchCondition>().Select(c => c.GetType()).ToList();

            Assert.Equal(count, registered.Count);
            Assert.Equal(registered, order.Where(registered.Contains));
        }
    }
}
