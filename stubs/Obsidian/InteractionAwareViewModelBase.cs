// Stand-in for the taldario.Obsidian MVVM library (not served): interactions, the views that
// answer them, the blocking invoker and the request that a window answers with an overlay.
using System;
using System.ComponentModel;

namespace taldario.Obsidian.Interaction
{
    public abstract class InteractionAwareViewModelBase<TInteraction> : IInteractionAware, INotifyPropertyChanged
        where TInteraction : class, IInteraction
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler InteractionFinished;

        public TInteraction Interaction { get; private set; }

        public abstract string Title { get; }

        public void SetInteraction(IInteraction interaction)
        {
            Interaction = (TInteraction)interaction;
            RaisePropertyChanged(nameof(Interaction));
            HandleInteractionObjectChanged();
        }

        protected virtual void HandleInteractionObjectChanged()
        {
        }

        protected void FinishInteraction() => InteractionFinished?.Invoke(this, EventArgs.Empty);

        public void RaisePropertyChanged(string propertyName)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
