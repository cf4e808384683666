using Translatable;

namespace taldario.PDFCreator.Setup.Shared.Translations
{
    public interface ITranslatableViewModel<T> where T : ITranslatable, new()
    {
        T Translation { get; set; }
    }
}
