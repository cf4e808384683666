using Translatable;

namespace taldario.PDFCreator.Setup.Shared.Translations
{
    public interface ITranslationUpdater
    {
        void RegisterAndSetTranslation<T>(ITranslatableViewModel<T> viewModel) where T : ITranslatable, new();
    }
}
