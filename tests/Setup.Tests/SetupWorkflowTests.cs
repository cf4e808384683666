using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Moq;
using ProjectConstants;
using SimpleInjector;
using SystemInterface.Microsoft.Win32;
using taldario.Obsidian;
using taldario.PDFCreator.Setup;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.LaunchConditions;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Interfaces;
using WixSharpHelpers;
using Xunit;

namespace Setup.Tests
{
    /// <summary>An in-memory registry.</summary>
    public class FakeRegistry : IRegistry
    {
        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

        public object GetValue(string keyName, string valueName, object defaultValue)
            => Values.TryGetValue(keyName + "|" + valueName, out var value) ? value : Values.Keys.Any(k => k.StartsWith(keyName + "|")) ? defaultValue : null;

        public void SetValue(string keyName, string valueName, object value) => Values[keyName + "|" + valueName] = value;

        public void DeleteValue(string keyName, string valueName) => Values.Remove(keyName + "|" + valueName);
    }

    public class FakeUninstallEntries : UninstallEntries
    {
        public List<UninstallEntry> Entries { get; } = new List<UninstallEntry>();
        public Dictionary<Guid, string> Products { get; } = new Dictionary<Guid, string>();

        public override IEnumerable<UninstallEntry> Read() => Entries;

        public override IEnumerable<string> ProductCodes(Guid upgradeCode)
            => Products.TryGetValue(upgradeCode, out var code) ? new[] { code } : Array.Empty<string>();
    }

    /// <summary>The setup as the start project builds it, with fakes for what faces the host.</summary>
    public class SetupRun : IDisposable
    {
        public string Folder { get; } = Directory.CreateTempSubdirectory().FullName;
        public FakeRegistry Registry { get; } = new FakeRegistry();
        public FakeUninstallEntries Uninstall { get; } = new FakeUninstallEntries();
        public Mock<IInstallCheckSender> Sender { get; } = new Mock<IInstallCheckSender>();
        public Mock<IBeaconInstallCheckSender> Beacon { get; } = new Mock<IBeaconInstallCheckSender>();
        public Mock<IServiceLogonCheckHelper> Logon { get; } = new Mock<IServiceLogonCheckHelper>();
        public Mock<IInteractionInvoker> Invoker { get; } = new Mock<IInteractionInvoker>();
        public Mock<IMainWindowLauncher> MainWindow { get; } = new Mock<IMainWindowLauncher>();
        public Mock<IRuntimeFileLocationProvider> Files { get; } = new Mock<IRuntimeFileLocationProvider>();
        public List<InstallCheckMetric> Metrics { get; } = new List<InstallCheckMetric>();
        public Container Container { get; }
        public string LogFolder => Path.Combine(Folder, "logs");

        public SetupRun(PDFCreatorProductId edition)
        {
            Container = new Container();
            Bootstrapper.RegisterServices(Container, edition);
            Container.Options.AllowOverridingRegistrations = true;
            Sender.Setup(s => s.Send(It.IsAny<InstallCheckMetric>(), It.IsAny<ProxySettings>())).Callback<InstallCheckMetric, ProxySettings>((m, _) => Metrics.Add(m)).Returns(true);
            Beacon.Setup(s => s.Send(It.IsAny<InstallCheckMetric>(), It.IsAny<ProxySettings>())).Returns(true);
            Files.Setup(f => f.MsiFilePath).Returns(Path.Combine(Folder, "PDFCreator_x64.msi"));
            Container.Register<IRegistry>(() => Registry);
            Container.Register<UninstallEntries>(() => Uninstall);
            Container.Register(() => Sender.Object);
            Container.Register(() => Beacon.Object);
            Container.Register(() => Logon.Object);
            Container.Register(() => Invoker.Object);
            Container.Register(() => MainWindow.Object);
            Container.Register(() => Files.Object);
            Container.Register<ILoggingHelper>(() => new LoggingHelper(LogFolder));
        }

        public ExitReason Run(params string[] args) => Container.GetInstance<SetupWorkflow>().Run(args);

        /// <summary>What the Windows Installer engine stand-in was given, empty where it did not run.</summary>
        public string InstallerLog => Directory.Exists(LogFolder)
            ? string.Concat(Directory.GetFiles(LogFolder, "*msi*").Select(File.ReadAllText))
            : "";

        public void Dispose()
        {
            Container.Dispose();
            Directory.Delete(Folder, true);
        }
    }

    public class SetupWorkflowTests
    {
        [Fact]
        public void VerySilent_FreeEdition_InstallsWithTheSwitchesAndSendsBothInstallChecks()
        {
            using var setup = new SetupRun(PDFCreatorProductId.PDFCreatorFree);
            var dir = Path.Combine(setup.Folder, "PDFCreator");

            var exitReason = setup.Run("/VerySilent", $"/dir={dir}", "/Lang=de", "/Components=hotfolder", "/NoIcons", "/LicenseKey=ABCDE");

            Assert.Equal(ExitReason.Success, exitReason);
            var log = setup.InstallerLog;
            Assert.Contains($"INSTALLDIR=\"{dir}\"", log);
            Assert.Contains("LANGUAGEISO2LETTERCODE=\"de\"", log);
            Assert.Contains("ADDLOCAL=\"MAINPROGRAM,PDFTOOLS,PRINTERHELPER,CheckInstall,GroupPolicyFiles,HOTFOLDER\"", log);
            Assert.Contains("Installing HOTFOLDER", log);
            Assert.Single(Directory.GetFiles(setup.LogFolder, "PDFCreatorSetup_2*_Success.log"));
            setup.Beacon.Verify(s => s.Send(It.IsAny<InstallCheckMetric>(), It.IsAny<ProxySettings>()), Times.Exactly(2));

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
            setup.Registry.SetValue(WindowsInformation.RegkeyHklmPDFCreator, "SetupLanguage", "fr");
            setup.Registry.SetValue(WindowsInformation.RegkeyHklmPDFCreator, "InternalLicenseServerUrl", "http://127.0.0.1:1/license");

            var exitReason = setup.Run("/Silent", "/DeferLicenseCheck", "/Dir=" + setup.Folder);

            Assert.Equal(ExitReason.Success, exitReason);
            Assert.Contains("LANGUAGEISO2LETTERCODE=\"fr\"", setup.InstallerLog);
            Assert.Contains("INTERNALLICENSESERVERURL=\"http://127.0.0.1:1/license\"", setup.InstallerLog);
            Assert.Contains("ADDLOCAL=\"MAINPROGRAM,PDFTOOLS,PRINTERHELPER,CheckInstall,GroupPolicyFiles,LICENSE_CHECK,LICENSE_MANAGEMENT_SERVICE,DESKTOP_SHORTCUT\"", setup.InstallerLog);
            Assert.Equal(SetupMode.Silent, setup.Metrics[1].SetupMode);
        }

        [Fact]
        public void DefaultLanguage_IsTheUiCultureWhereTheProductKeyHoldsNoSetupLanguage()
        {
            using var setup = new SetupRun(PDFCreatorProductId.PDFCreatorFree);
            setup.Registry.SetValue(WindowsInformation.RegkeyHklmPDFCreator, "InternalLicenseServerUrl", "");

            var userInput = setup.Container.GetInstance<IUserInputHelper>().GenerateDefaultUserInput();

            Assert.Equal(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, userInput.LanguageIso2LetterCode);
        }

        [Fact]
        public void TheFirstFailingLaunchConditionStopsTheSetup_LogsAreCopiedAndBothInstallChecksSent()
        {
            using var setup = new SetupRun(PDFCreatorProductId.PDFCreatorFree);
            setup.Uninstall.Products[ProductStrings.UpgradeCodeGuidPDFCreator] = "{11111111-2222-3333-4444-555555555555}";
            setup.Uninstall.Entries.Add(new UninstallEntry { KeyName = "{11111111-2222-3333-4444-555555555555}", DisplayName = "PDFCreator", DisplayVersion = "999.0" });
            setup.Uninstall.Entries.Add(new UninstallEntry { KeyName = ProductStrings.PDFCreatorServerInnoSetupInstallString + "_is1", DisplayName = "PDFCreator Server" });

            var exitReason = setup.Run("/VerySilent", "/Dir=" + setup.Folder);

            Assert.Equal(ExitReason.CriticalError, exitReason);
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

            var registered = setup.Container.GetAllInstances<ILaunchCondition>().Select(c => c.GetType()).ToList();

            Assert.Equal(count, registered.Count);
            Assert.Equal(registered, order.Where(registered.Contains));
        }
    }
}
