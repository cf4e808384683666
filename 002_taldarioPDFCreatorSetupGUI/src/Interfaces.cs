using System;
using System.Threading.Tasks;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI
{
    public interface ISetupStatusProvider
    {
        SetupStatus Status { get; }
    }

    public interface ICommandLineHelper
    {
        void Evaluate(UserInput userInput, string[] args);
    }

    public interface IDefaultInstallPathProvider
    {
        string GetPath();
    }

    public interface IGuiInstallCheckMetricBuilder
    {
        InstallCheckMetric Build(UserInput userInput, SetupStatus setupStatus, DateTime startTime,
            Version alreadyInstalledPdfArchitectVersion, IEditionProperties editionProperties, string campaign);
    }

    public interface IGuiInstallCheckRunner
    {
        void InitializeInstallCheckData();
        bool Run(UserInput userInput);
    }

    public interface IMainWindowLauncher
    {
        ExitReason LaunchMainWindow(UserInput userInput);
    }

    public interface IUserInputHelper
    {
        UserInput GenerateDefaultUserInput();
        void ApplyRestrictions(UserInput userInput);
    }

    public interface IVerySilentInstaller
    {
        Task<ExitReason> Run(UserInput userInput);
    }
}
