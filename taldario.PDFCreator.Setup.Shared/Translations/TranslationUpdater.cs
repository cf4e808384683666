using Translatable;

namespace taldario.PDFCreator.Setup.Shared.Translations
{
    /// <summary>
    /// Sets each registered view model's translation from the translation factory.
    /// </summary>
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
}
