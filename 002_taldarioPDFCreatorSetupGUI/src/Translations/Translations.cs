using System.Collections.Generic;
using System.Runtime.InteropServices;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class LaunchConditionTranslation : ITranslatable
    {
        public string HigherVersionInstalled { get; private set; } = "A newer version of PDFCreator is already installed.";
        public string ProfessionalOrTerminalServerRequiredForMultiSession { get; private set; } =
            "PDFCreator Professional or PDFCreator Terminal Server is required for a Windows Enterprise multi-session environment.";
        public string LikeToLearnTheseEditions { get; private set; } = "Would you like to learn more about these editions?";
        public string TerminalServerIsRequired { get; private set; } =
            "PDFCreator Terminal Server is required for machines running remote desktop services.";
        public string LikeToLearnMoreAboutTerminalServer { get; private set; } = "Would you like to learn more about PDFCreator Terminal Server?";
        private string IncompatibleProgramsFormat { get; set; } =
            "PDFCreator {0} cannot be installed while these programs are installed. Please uninstall them first:\n{1}";
        private string ArchitectureNotSupportedFormat { get; set; } = "The architecture {0} is not supported.";

        public string IncompatibleProgramInstalled(string editionName, IEnumerable<string> programNames)
            => string.Format(IncompatibleProgramsFormat, editionName, string.Join("\n", programNames));

        public string FormatArchitectureNotSupported(Architecture architecture)
            => string.Format(ArchitectureNotSupportedFormat, architecture);
    }

    public class StartViewTranslation : ITranslatable
    {
        public string ActivateOffline { get; private set; } = "Would you like to activate the license offline?";
        private string CannotWriteToFormat { get; set; } = "The setup cannot write to {0}.";

        public string CannotWriteTo(string directory) => string.Format(CannotWriteToFormat, directory);
    }

    public class CheckForRunningAppsTranslation : ITranslatable
    {
        private string PleaseCloseProgramsFormat { get; set; } = "Please close these programs to continue:\n{0}";

        public string PleaseClosePrograms(IEnumerable<string> programNames)
            => string.Format(PleaseCloseProgramsFormat, string.Join("\n", programNames));
    }

    public class MainWindowTranslation : ITranslatable
    {
        public string CloseAndCancel { get; private set; } = "Do you really want to cancel the setup?";
    }

    public class ProgressViewTranslation : ITranslatable
    {
        public string PleaseWait { get; private set; } = "Please wait...";
    }

    public class ServiceConfigViewTranslation : ITranslatable
    {
        public string PleaseSelectUser { get; private set; } = "Please select a user or use the system account.";
        public string LogonFailedMessage { get; private set; } = "The logon failed. Please check the user name and password.";
        public string NoServiceUserErrorMessage { get; private set; } = "The user does not have the right to log on as a service.";
        private string UnknownErrorFormat { get; set; } = "The logon check failed with error {0}.";

        public string UnknownError(int win32Error) => string.Format(UnknownErrorFormat, win32Error);
    }

    public class ServiceConfigViewTranslationServer : ServiceConfigViewTranslation
    {
    }

    public class ServiceConfigViewTranslationTerminalServer : ServiceConfigViewTranslation
    {
    }
}
