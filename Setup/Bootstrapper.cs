using System;
using System.IO;
using ProjectConstants;
using SetupHost;
using SimpleInjector;
using SystemInterface.Microsoft.Win32;
using taldario.Banners.Helper;
using taldario.LicenseValidator.Interface;
using taldario.LicenseValidator.Interface.Tools;
using taldario.Obsidian;
using taldario.Obsidian.Interaction;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.LaunchConditions;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Interfaces;
using taldario.PDFCreator.Setup.Shared.Translations;
using Translatable;
using WixSharpHelpers;

namespace taldario.PDFCreator.Setup
{
    /// <summary>
    /// Creates the setup's classes; the edition decides its properties, launch conditions and
    /// steps.
    /// </summary>
    public static class Bootstrapper
    {
        public static Container BuildContainer(PDFCreatorProductId edition)
        {
            var container = new Container();
            RegisterServices(container, edition);
            RegisterWindows(container, edition);
            return container;
        }

        /// <summary>
        /// Everything but the windows: the workflow, launch conditions, unattended install and
        /// helpers.
        /// </summary>
        public static void RegisterServices(Container container, PDFCreatorProductId edition)
        {
            // Registered services are shared (one SetupStatusProvider for all); steps, view models
            // and views are made as they are needed.
            container.Options.DefaultLifestyle = Lifestyle.Singleton;
            container.Options.ResolveUnregisteredConcreteTypes = true;
            RegisterEdition(container, edition);

            container.Register<ISetupStatusProvider, SetupStatusProvider>();
            container.Register<IRegistry, RegistryWrap>();
            container.Register<ITranslationFactory, TranslationFactory>();
            container.Register<ITranslationUpdater, TranslationUpdater>();
            container.Register<IAssemblyHelper, AssemblyHelper>();
#if DEBUG
            container.Register<IRuntimeFileLocationProvider, DebugRuntimeFileLocationProvider>();
#else
            container.Register<IRuntimeFileLocationProvider, RuntimeFileLocationProvider>();
#endif
            container.Register<ICurrentVersionHelper, CurrentVersionHelper>();
            container.Register<IArchitectureHelper, ArchitectureHelper>();
            container.Register<ITerminalServerDetection, TerminalServerDetection>();
            container.Register<IPDFCreatorRegistryHelper, PDFCreatorRegistryHelper>();
            container.Register<IPDFCreatorStandbyHelper, PDFCreatorStandbyHelper>();
            container.Register<IPdfArchitectHelper, PdfArchitectHelper>();
            container.Register<UninstallEntries>();
            container.Register<InstalledProgramsHelper>();
            container.Register<IInstalledProgramsHelper>(container.GetInstance<InstalledProgramsHelper>);
            container.Register<IMsiHelper>(container.GetInstance<InstalledProgramsHelper>);
            container.Register<IInnoSetupHelper>(container.GetInstance<InstalledProgramsHelper>);

            container.Register<IInstallIdGenerator, InstallIdGenerator>();
            container.Register<IMachineInfoHelper, MachineInfoHelper>();
            container.Register<IKernel32, Kernel32>();
            container.Register<InstallCheckSenderStandIn>();
            container.Register<IInstallCheckSender>(container.GetInstance<InstallCheckSenderStandIn>);
            container.Register<IBeaconInstallCheckSender>(container.GetInstance<InstallCheckSenderStandIn>);
            container.Register<IGuiInstallCheckMetricBuilder, GuiInstallCheckMetricBuilder>();
            container.Register<IGuiInstallCheckRunner, GuiInstallCheckRunner>();
            container.Register<ILoggingHelper>(() => new LoggingHelper(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "taldario",
                container.GetInstance<IEditionProperties>().InstallFolderName, "Setup logs")));

            container.Register<IWixSharpSetup, WindowsInstallerStandIn>();
            container.Register<ISetupParamsHelper, SetupParamsHelper>();
            container.Register<ISetupRunner, SetupRunner>();
            container.Register<IUserInputHelper, UserInputHelper>();
            container.Register<IDefaultInstallPathProvider, DefaultInstallPathProvider>();
            container.Register<ICommandLineHelper, CommandLineHelper>();
            container.Register<ILicenseStatusHelper, LicenseStatusHelper>();
            container.Register<ILicenseKeySyntaxChecker, LicenseKeySyntaxChecker>();
            container.Register<IInstallDirectoryHelper, InstallDirectoryHelper>();
            container.Register<IServiceLogonCheckHelper, ServiceLogonCheckHelper>();
            container.Register<IVerySilentInstaller, VerySilentInstaller>();
            container.Register<IBannerManagerFactory, BannerManagerFactory>();
            container.Register<IWindowHandleProvider, WindowHandleProvider>();
            container.Register<IUrlOpenCommand, UrlOpenCommand>();
            container.Register<IDirectoryObjectPicker, DirectoryObjectPickerStandIn>();
        }

        /// <summary>
        /// The windows, the edition's steps and the views that answer interactions.
        /// </summary>
        private static void RegisterWindows(Container container, PDFCreatorProductId edition)
        {
            container.Collection.Register<IWorkflowStep>(WorkflowSteps(edition));
            container.Register<MessageViewModel>(Lifestyle.Transient);
            container.Register(() =>
            {
                var registry = new InteractionViewRegistry();
                registry.Register<MessageInteraction>(() => new MessageView(container.GetInstance<MessageViewModel>()));
                return registry;
            });
            container.Register<IInteractionInvoker, InteractionInvoker>();
            container.Register<IInteractionRequest, InteractionRequest>();
            container.Register<IErrorStep, ErrorStep>();
            container.Register<IMainWindowLauncher, MainWindowLauncher>();
        }

        private static void RegisterEdition(Container container, PDFCreatorProductId edition)
        {
            switch (edition)
            {
                case PDFCreatorProductId.PDFCreatorProfessional:
                    container.Register<IEditionProperties, ProfessionalEditionProperties>();
                    container.Register<ILicenseCheckerBuilder, LicenseCheckerBuilder>();
                    container.Collection.Register<ILaunchCondition>(typeof(IsSupportedArchitectureLaunchCondition),
                        typeof(DoNotInstallOlderVersionLaunchCondition), typeof(IncompatibleProgramIsInstalledLaunchCondition),
                        typeof(DoNotInstallOnTerminalServerLaunchCondition), typeof(ShutdownPDFCreatorStandbyLaunchCondition),
                        typeof(PreLoadBannersLaunchCondition));
                    break;
                case PDFCreatorProductId.PDFCreatorTerminalServer:
                case PDFCreatorProductId.PDFCreatorServer:
                    var isServer = edition == PDFCreatorProductId.PDFCreatorServer;
                    if (isServer)
                        container.Register<IEditionProperties, ServerEditionProperties>();
                    else
                        container.Register<IEditionProperties, TerminalServerEditionProperties>();
                    container.Register<ILicenseCheckerBuilder, LicenseCheckerBuilder>();
                    container.Collection.Register<ILaunchCondition>(typeof(IsSupportedArchitectureLaunchCondition),
                        typeof(DoNotInstallOlderVersionLaunchCondition), typeof(IncompatibleProgramIsInstalledLaunchCondition),
                        typeof(ShutdownPDFCreatorStandbyLaunchCondition), typeof(PreLoadBannersLaunchCondition));
                    break;
                default:
                    container.Register<IEditionProperties, FreeEditionProperties>();
                    container.Register<ILicenseCheckerBuilder, EmptyLicenseCheckerBuilder>();
                    container.Collection.Register<ILaunchCondition>(typeof(IsSupportedArchitectureLaunchCondition),
                        typeof(DoNotInstallOlderVersionLaunchCondition), typeof(IncompatibleProgramIsInstalledLaunchCondition),
                        typeof(DoNotInstallOnTerminalServerLaunchCondition), typeof(DoNotInstallOnEnterpriseMultiSessionLaunchCondition),
                        typeof(ShutdownPDFCreatorStandbyLaunchCondition), typeof(PreLoadBannersLaunchCondition));
                    break;
            }
        }

        private static Type[] WorkflowSteps(PDFCreatorProductId edition)
        {
            switch (edition)
            {
                case PDFCreatorProductId.PDFCreatorProfessional:
                    return new[]
                    {
                        typeof(StartStep), typeof(CheckForRunningAppsStep), typeof(TrialExpiredStep), typeof(OfflineActivationStep),
                        typeof(ArchitectBusinessStep), typeof(ProgressStep), typeof(FinalStep)
                    };
                case PDFCreatorProductId.PDFCreatorTerminalServer:
                    return new[]
                    {
                        typeof(StartStep), typeof(CheckForRunningAppsStep), typeof(TrialExpiredStep), typeof(OfflineActivationStep),
                        typeof(ServiceConfigStepTerminalServer),
                        typeof(ProgressStep), typeof(FinalStep)
                    };
                case PDFCreatorProductId.PDFCreatorServer:
                    return new[]
                    {
                        typeof(StartStep), typeof(CheckForRunningAppsStep), typeof(TrialExpiredStep), typeof(OfflineActivationStep),
                        typeof(ServiceConfigStepServer),
                        typeof(ProgressStep), typeof(FinalStep)
                    };
                default:
                    return new[]
                    {
                        typeof(StartStep), typeof(CheckForRunningAppsStep), typeof(ArchitectSecondChanceStep), typeof(ProgressAdOfferStep),
                        typeof(FreeFinalStep)
                    };
            }
        }
    }
}
