// Stand-in for the taldario.Obsidian MVVM library (not served): interactions, the views that
// answer them, the blocking invoker and the request that a window answers with an overlay.
using System;

namespace taldario.Obsidian.Interaction
{
    /// <summary>
    /// A view model that shows an interaction and says when the user has answered it.
    /// </summary>
    public interface IInteractionAware
    {
        string Title { get; }
        event EventHandler InteractionFinished;
        void SetInteraction(IInteraction interaction);
    }
}
