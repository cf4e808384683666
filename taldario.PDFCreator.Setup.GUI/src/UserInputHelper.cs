/*
 * Builds the default setup input and narrows the user's choices to what the current edition
 * allows. GenerateDefaultUserInput fills the language and install directory. ApplyRestrictions can
 * only switch selected options off, never on.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Interfaces;
using System.Globalization;
using SystemInterface.Microsoft.Win32;

namespace taldario.PDFCreator.Setup.GUI;

public class UserInputHelper : IUserInputHelper
{
    private readonly IEditionProperties _editionProperties;
    private readonly IPdfArchitectHelper _architectHelper;
    private readonly IDefaultInstallPathProvider _defaultInstallPathProvider;
    private readonly IRegistry _registry;

    public UserInputHelper(IEditionProperties editionProperties, IPdfArchitectHelper architectHelper,
        IDefaultInstallPathProvider defaultInstallPathProvider, IRegistry registry)
    {
        _editionProperties = editionProperties;
        _architectHelper = architectHelper;
        _defaultInstallPathProvider = defaultInstallPathProvider;
        _registry = registry;
    }

    public void ApplyRestrictions(UserInput userInput)
    {
        // The &= keeps PDF Architect selected only if the edition offers it as Default or Required
        // and the latest version is not installed. For example, a selection of true with Required
        // but the latest version already present becomes false.
        userInput.PdfArchitectIsSelected &= (_editionProperties.OfferPdfArchitect == PdfArchitectOfferOptions.Default ||
                                             _editionProperties.OfferPdfArchitect == PdfArchitectOfferOptions.Required) &&
                                            !_architectHelper.IsLatestVersionIsInstalled();
        // Hot folder and Images2Pdf stay selected only if the edition offers them; an unselected
        // option stays unselected either way.
        userInput.HotFolderIsSelected &= _editionProperties.OfferHotFolder;
        userInput.Images2PdfIsSelected &= _editionProperties.OfferImages2Pdf;
    }

    public UserInput GenerateDefaultUserInput()
    {
        var userInput = new UserInput();
        // A SetupLanguage value stored under the machine key takes priority. The UI culture's
        // two-letter code is used when there is no such key or value.
        var langCode = _registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\taldario\\PDFCreator", "SetupLanguage", null);
        if (langCode is not null)
            userInput.LanguageIso2LetterCode = langCode.ToString();
        else
            userInput.LanguageIso2LetterCode = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

        // The default path provider's result replaces the empty-string default that UserInput
        // starts with.
        userInput.InstallDirectory = _defaultInstallPathProvider.GetPath();

        return userInput;
    }
}
