using Translatable;

namespace taldario.PDFCreator.Setup.Shared.Translations
{
    public class ActivationTranslation : ITranslatable
    {
        public string ActivationValid { get; private set; } = "The license is activated.";
        public string ActivationExpired { get; private set; } = "The activation has expired.";
        public string ServerRefused { get; private set; } = "The license server refused the activation.";
        public string InvalidKey { get; private set; } = "The license key is not valid.";
    }
}
