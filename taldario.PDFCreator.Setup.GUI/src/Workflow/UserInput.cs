/*
 * Holds the values a setup run collects. Its defaults lean toward a full install: every feature
 * flag starts selected, and text fields start empty rather than null. The language stays English
 * until UserInputHelper replaces it along with the install directory.
 */
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI.Workflow;

public class UserInput
{
    public string LanguageIso2LetterCode { get; set; } = "en";

    public string LicenseKey { get; set; } = "";

    public bool DeferLicenseCheck { get; set; }

    public bool DeferLicensingServiceStart { get; set; }

    public bool OfflineActivationIsEnabled { get; set; }

    public bool UsesOfflineActivation { get; set; }

    public bool DesktopShortcutIsSelected { get; set; } = true;

    /// <summary>
    /// Starts true; UserInputHelper.ApplyRestrictions can clear it but never sets it, as with the
    /// hot folder and Images2Pdf flags.
    /// </summary>
    public bool PdfArchitectIsSelected { get; set; } = true;

    public bool HotFolderIsSelected { get; set; } = true;

    public bool Images2PdfIsSelected { get; set; } = true;

    public PdfArchitectSecondChance PdfArchitectSecondChanceSelection { get; set; }

    public string InstallDirectory { get; set; } = "";

    /// <summary>
    /// Each instance gets its own ProxySettings, so this is not null unless a caller assigns null.
    /// </summary>
    public ProxySettings ProxySettings { get; set; } = new ProxySettings();

    public bool UserOpenedAdvancedSettings { get; set; }

    public bool DisableContextMenu { get; set; }

    public bool DisableStartMenu { get; set; }

    public string ServiceUsername { get; set; } = "";

    public string ServicePassword { get; set; } = "";

    public string InternalLicenseServerUrl { get; set; } = "";

    public SetupMode SetupMode { get; set; }
}
