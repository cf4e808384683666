using Translatable;

namespace taldario.PDFCreator.Setup.Shared.Translations
{
    public interface ITranslatableViewModel<T> where T : ITranslatable, new()
    {
        T Translation { get; set; }
    }

    public interface ITranslationUpdater
    {
        void RegisterAndSetTranslation<T>(ITranslatableViewModel<T> viewModel) where T : ITranslatable, new();
    }

    /// <summary>Sets each registered view model's translation from the translation factory.</summary>
    public class TranslationUpdater : ITranslationUpdater
    {
        private readonly ITranslationFactory _translationFactory;

        public TranslationUpdater(ITranslationFactory translationFactory)
        {
            _translationFactory = translationFactory;
        }

        public void RegisterAndSetTranslation<T>(ITranslatableViewModel<T> viewModel) where T : ITranslatable, new()
        {
            viewModel.Translation = _translationFactory.CreateTranslation<T>();
        }
    }

    public class ActivationTranslation : ITranslatable
    {
        public string ActivationValid { get; private set; } = "The license is activated.";
        public string ActivationExpired { get; private set; } = "The activation has expired.";
        public string ServerRefused { get; private set; } = "The license server refused the activation.";
        public string InvalidKey { get; private set; } = "The license key is not valid.";
    }
}
