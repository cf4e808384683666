/*
 * Base for view models that hold a translation object of type T and hand themselves to an
 * ITranslationUpdater at construction. Every assignment to Translation raises a change
 * notification and then calls the OnTranslationChanged hook.
 */
using taldario.PDFCreator.Setup.Shared.Translations;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI;

public abstract class TranslatableViewModelBase<T> : ViewModelBase, ITranslatableViewModel<T> where T : ITranslatable, new()
{
    private T _translation;

    public T Translation
    {
        get => _translation;
        set
        {
            _translation = value;
            RaisePropertyChanged("Translation");
            OnTranslationChanged();
        }
    }

    protected virtual void OnTranslationChanged()
    {
    }

    protected TranslatableViewModelBase(ITranslationUpdater translationUpdater)
    {
        translationUpdater.RegisterAndSetTranslation(this);
    }
}
