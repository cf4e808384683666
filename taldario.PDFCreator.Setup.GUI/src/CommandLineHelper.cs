/*
 * Copies recognised command-line arguments onto an existing UserInput, leaving fields untouched
 * when their argument is absent, except for a few flags and the setup mode, which are always
 * overwritten. A CommandLineParser is built from the raw arguments, and each check reads one named
 * argument. Later checks in Evaluate overwrite earlier ones, which matters for the three license
 * key names. Components are evaluated last and only change the component selections when that
 * argument carries a value.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI
{
    public class CommandLineHelper : ICommandLineHelper
    {
        public void Evaluate(UserInput userInput, string[] args)
        {
            var clp = new CommandLineParser(args);

            // The three license key arguments are applied in sequence, so the last one present
            // wins: LicenseKey beats PDFCreatorServerLicenseKey, which beats PDFCreatorLicenseKey.
            if (clp.HasArgumentWithValue("PDFCreatorLicenseKey"))
                userInput.LicenseKey = clp.GetArgument("PDFCreatorLicenseKey");

            if (clp.HasArgumentWithValue("PDFCreatorServerLicenseKey"))
                userInput.LicenseKey = clp.GetArgument("PDFCreatorServerLicenseKey");

            if (clp.HasArgumentWithValue("LicenseKey"))
                userInput.LicenseKey = clp.GetArgument("LicenseKey");

            if (clp.HasArgumentWithValue("ProxyName"))
                userInput.ProxySettings.ProxyAddress = clp.GetArgument("ProxyName");

            if (clp.HasArgumentWithValue("ProxyUsername"))
                userInput.ProxySettings.ProxyUsername = clp.GetArgument("ProxyUsername");

            if (clp.HasArgumentWithValue("ProxyPassword"))
                userInput.ProxySettings.ProxyPassword = clp.GetArgument("ProxyPassword");

            if (clp.HasArgumentWithValue("Lang"))
                userInput.LanguageIso2LetterCode = clp.GetArgument("Lang");

            if (clp.HasArgumentWithValue("Dir"))
                userInput.InstallDirectory = clp.GetArgument("Dir");

            // This is always assigned, so the default from UserInput is replaced: the shortcut is
            // selected unless NoIcons is present, whether or not NoIcons has a value.
            userInput.DesktopShortcutIsSelected = !clp.HasArgument("NoIcons");

            if (clp.HasArgumentWithValue("ServiceUsername"))
                userInput.ServiceUsername = clp.GetArgument("ServiceUsername");

            if (clp.HasArgumentWithValue("ServicePassword"))
                userInput.ServicePassword = clp.GetArgument("ServicePassword");

            // Both flags are overwritten on every call and become true only when their argument is
            // present.
            userInput.DisableContextMenu = clp.HasArgument("DisableContextMenu");
            userInput.DisableStartMenu = clp.HasArgument("DisableStartMenu");

            if (clp.HasArgumentWithValue("InternalLicenseServerUrl"))
                userInput.InternalLicenseServerUrl = clp.GetArgument("InternalLicenseServerUrl");

            userInput.SetupMode = DetermineSetupMode(clp);
            userInput.DeferLicenseCheck = clp.HasArgument("DeferLicenseCheck");
            userInput.DeferLicensingServiceStart = clp.HasArgument("DeferLicensingServiceStart");

            EvaluateComponents(clp, userInput);
        }

        private SetupMode DetermineSetupMode(CommandLineParser clp)
        {
            // Silent is checked first, so passing both Silent and VerySilent yields
            // SetupMode.Silent.
            if (clp.HasArgument("Silent"))
                return SetupMode.Silent;

            if (clp.HasArgument("VerySilent"))
                return SetupMode.VerySilent;

            return SetupMode.Interactive;
        }

        private void EvaluateComponents(CommandLineParser clp, UserInput userInput)
        {
            if (!clp.HasArgumentWithValue("Components"))
                return;

            var components = clp.GetArgument("Components");

            // Each flag is set from a case-insensitive substring search, so separators and order
            // in the value do not matter, and any feature not named is deselected.
            userInput.PdfArchitectIsSelected =
                components.IndexOf(ProjectConstants.FeatureConstants.PdfArchitect.Name, System.StringComparison.InvariantCultureIgnoreCase) >= 0;

            userInput.HotFolderIsSelected =
                components.IndexOf(ProjectConstants.FeatureConstants.HotFolder.Name, System.StringComparison.InvariantCultureIgnoreCase) >= 0;

            userInput.Images2PdfIsSelected =
                components.IndexOf(ProjectConstants.FeatureConstants.Images2PDF.Name, System.StringComparison.InvariantCultureIgnoreCase) >= 0;
        }
    }
}
