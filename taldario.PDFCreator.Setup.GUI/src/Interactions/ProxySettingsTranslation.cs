/*
 * Default English texts for the proxy settings dialog: field labels, title and two button
 * captions. Only the two buttons have underscore access keys, and translator notes ask that the
 * given letters be kept.
 */
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Interactions;

public class ProxySettingsTranslation : ITranslatable
{
    public string AddressLabel { get; private set; } = "Address:";

    [Context("ButtonText")]
    [TranslatorComment("Text for the button that saves the proxy settings. Please use _a as accelerator key.")]
    public string Apply { get; private set; } = "_Apply";

    public string PasswordLabel { get; private set; } = "Password:";

    public string ProxySettings { get; private set; } = "Proxy Settings";

    [Context("ButtonText")]
    [TranslatorComment("Text for the button that discards the proxy settings. Please use _r as accelerator key.")]
    public string Remove { get; private set; } = "_Remove";

    public string UsernameLabel { get; private set; } = "Username:";
}
