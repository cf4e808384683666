/*
 * Builds the setup's container through Bootstrapper.RegisterServices for one edition, then
 * re-registers the services that reach the host. These are the registry, uninstall entries,
 * install-check senders, service logon check, message invoker, main window, file locations and
 * logging, with logs written under a temporary folder. Run resolves SetupWorkflow from that
 * container and hands it the arguments, and Dispose disposes the container and deletes the folder.
 */
using System;
using System.Collections.Generic;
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
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Interfaces;
using WixSharpHelpers;

namespace Setup.Tests
{
    /// <summary>
    /// The setup as the start project builds it, with fakes for what faces the host.
    /// </summary>
    public class SetupRun : IDisposable
    {
        /// <summary>
        /// Each instance gets a new folder from Directory.CreateTempSubdirectory, so runs do not
        /// see each other's files.
        /// </summary>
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
            // Must be set after the bootstrapper and before the registrations below, which may
            // replace ones it made; SimpleInjector otherwise rejects registering a type twice.
            Container.Options.AllowOverridingRegistrations = true;
            // Every metric sent is kept in Metrics, in order, and the send reports success; the
            // beacon sender only reports success.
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

        /// <summary>
        /// What the Windows Installer engine stand-in was given, empty where it did not run.
        /// </summary>
        public string InstallerLog => Directory.Exists(LogFolder)
            ? string.Concat(Directory.GetFiles(LogFolder, "*msi*").Select(File.ReadAllText))
            : "";

        public void Dispose()
        {
            // The container is disposed first, then the folder is deleted with all its contents.
            Container.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}
