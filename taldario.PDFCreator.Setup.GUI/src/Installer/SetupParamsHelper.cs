/*
 * GetSetupArgs gathers settings from the UserInput, the edition properties and the installed PDF
 * Architect version into a property map, adds the feature list from Features, and renders it all
 * as one space-separated string. Empty values are dropped, so a field the user left blank or a
 * false flag never appears. Features picks the set from the edition's product id and the user's
 * selections.
 */
using System.Collections.Generic;
using System.Linq;
using ProjectConstants;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Interfaces;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    /// <summary>
    /// Builds the MSI properties from the user input: NAME="value" pairs, and the selected features
    /// in ADDLOCAL.
    /// </summary>
    public class SetupParamsHelper : ISetupParamsHelper
    {
        private readonly IEditionProperties _editionProperties;
        private readonly IPdfArchitectHelper _pdfArchitectHelper;

        public SetupParamsHelper(IEditionProperties editionProperties, IPdfArchitectHelper pdfArchitectHelper)
        {
            _editionProperties = editionProperties;
            _pdfArchitectHelper = pdfArchitectHelper;
        }

        public string GetSetupArgs(UserInput userInput)
        {
            // Flags become "1" when set and "" otherwise, so the filter below drops them when
            // false; the PDF Architect version becomes "" when the helper returns null.
            var properties = new Dictionary<string, string>
            {
                [SessionPropertyName.InstallDir] = userInput.InstallDirectory,
                [SessionPropertyName.LanguageIso2Code] = userInput.LanguageIso2LetterCode,
                [SessionPropertyName.LicenseKey] = userInput.LicenseKey,
                [SessionPropertyName.ProxyName] = userInput.ProxySettings.ProxyAddress,
                [SessionPropertyName.ProxyUserName] = userInput.ProxySettings.ProxyUsername,
                [SessionPropertyName.ProxyPassword] = userInput.ProxySettings.ProxyPassword,
                [SessionPropertyName.ServiceUsername] = userInput.ServiceUsername,
                [SessionPropertyName.ServicePassword] = userInput.ServicePassword,
                [SessionPropertyName.InternalLicenseServerUrl] = userInput.InternalLicenseServerUrl,
                [SessionPropertyName.DeferLicenseCheck] = userInput.DeferLicenseCheck ? "1" : "",
                [SessionPropertyName.DeferLicensingServiceStart] = userInput.DeferLicensingServiceStart ? "1" : "",
                [SessionPropertyName.PdfArchitectAlreadyInstalledVersion] = _pdfArchitectHelper.GetInstalledPdfArchitectVersion()?.ToString() ?? "",
                [SessionPropertyName.Edition] = _editionProperties.EditionName,
                [SessionPropertyName.PdfCreatorProductId] = ((int)_editionProperties.InstallCheckProductID).ToString(),
                [SessionPropertyName.Campaign] = _editionProperties.Campaign,
                ["ADDLOCAL"] = string.Join(",", Features(userInput).Select(feature => feature.Id))
            };

            // Entries with a null or empty value are skipped; ADDLOCAL never is, since Features
            // always yields at least five. Each value is quoted with inner quotes doubled: a value
            // a"b becomes KEY="a""b".
            return string.Join(" ", properties.Where(property => !string.IsNullOrEmpty(property.Value))
                .Select(property => $"{property.Key}=\"{property.Value.Replace("\"", "\"\"")}\""));
        }

        /// <summary>
        /// The first five features come for every edition, with Server swapping in its own main
        /// feature. Example: the Free edition with nothing selected yields PDFCreator, Pdftools,
        /// PrinterHelper, CheckInstall and GroupPolicyFiles only.
        /// </summary>
        private IEnumerable<FeatureConstant> Features(UserInput userInput)
        {
            var isServer = _editionProperties.InstallCheckProductID == PDFCreatorProductId.PDFCreatorServer;
            yield return isServer ? FeatureConstants.PDFCreatorServer : FeatureConstants.PDFCreator;
            yield return FeatureConstants.Pdftools;
            yield return FeatureConstants.PrinterHelper;
            yield return FeatureConstants.CheckInstall;
            yield return FeatureConstants.GroupPolicyFiles;

            // Every edition except Free, Server included, also gets the license check and
            // licensing service features.
            if (_editionProperties.InstallCheckProductID != PDFCreatorProductId.PDFCreatorFree)
            {
                yield return FeatureConstants.LicenseCheck;
                yield return FeatureConstants.LicenseManagementService;
            }

            if (userInput.DesktopShortcutIsSelected)
                yield return isServer ? FeatureConstants.PDFCreatorServerDesktopShortcut : FeatureConstants.PDFCreatorDesktopShortcut;
            if (userInput.PdfArchitectIsSelected)
                yield return FeatureConstants.PdfArchitect;
            if (userInput.HotFolderIsSelected)
                yield return FeatureConstants.HotFolder;
            // The hot folder and images-to-PDF shortcuts need both their feature and the desktop
            // shortcut: hot folder on with the desktop shortcut off gives HotFolder without
            // HotFolderDesktopShortcut.
            if (userInput.HotFolderIsSelected && userInput.DesktopShortcutIsSelected)
                yield return FeatureConstants.HotFolderDesktopShortcut;
            if (userInput.Images2PdfIsSelected)
                yield return FeatureConstants.Images2PDF;
            if (userInput.Images2PdfIsSelected && userInput.DesktopShortcutIsSelected)
                yield return FeatureConstants.Images2pdfDesktopShortcut;
        }
    }
}
