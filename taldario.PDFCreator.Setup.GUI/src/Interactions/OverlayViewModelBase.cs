/*
 * Base for overlay view models that answer an interaction and show translated text. The
 * constructor hands the instance to the translation updater's RegisterAndSetTranslation. Each
 * assignment to Translation raises a change notification before calling OnTranslationChanged.
 */
using taldario.Obsidian.Interaction;
using taldario.PDFCreator.Setup.Shared.Translations;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Interactions;

public abstract class OverlayViewModelBase<TInteraction, TTranslatable> : InteractionAwareViewModelBase<TInteraction>,
    ITranslatableViewModel<TTranslatable> where TInteraction : class, IInteraction
    where TTranslatable : ITranslatable, new()
{
    private TTranslatable _translation;

    public TTranslatable Translation
    {
        get => _translation;
        set
        {
            _translation = value;
            RaisePropertyChanged(nameof(Translation));
            OnTranslationChanged();
        }
    }

    protected OverlayViewModelBase(ITranslationUpdater translationUpdater)
    {
        translationUpdater.RegisterAndSetTranslation(this);
    }

    /// <summary>
    /// Hook for subclasses that derive text from the translation; it runs after the notification.
    /// </summary>
    protected virtual void OnTranslationChanged()
    {
    }
}
