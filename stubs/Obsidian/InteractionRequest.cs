// Stand-in for the taldario.Obsidian MVVM library (not served): interactions, the views that
// answer them, the blocking invoker and the request that a window answers with an overlay.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using taldario.Obsidian.Interaction;

namespace taldario.Obsidian.Trigger
{
    /// <summary>
    /// Raises each interaction as an overlay that a window shows until the user has answered. An
    /// interaction raised while another waits is shown over it; once answered, the other returns.
    /// </summary>
    public class InteractionRequest : IInteractionRequest
    {
        private readonly InteractionViewRegistry _registry;
        private readonly List<FrameworkElement> _waitingViews = new List<FrameworkElement>();

        public InteractionRequest(InteractionViewRegistry registry)
        {
            _registry = registry;
        }

        /// <summary>
        /// Gets the view to show over the window content, and null when it is to be hidden.
        /// </summary>
        public event Action<FrameworkElement> OverlayChanged;

        public async Task<T> RaiseAsync<T>(T interaction) where T : class, IInteraction
        {
            var view = _registry.Show(interaction, out _, out var answered);
            _waitingViews.Add(view);
            OverlayChanged?.Invoke(view);
            await answered;
            _waitingViews.Remove(view);
            OverlayChanged?.Invoke(_waitingViews.LastOrDefault());
            return interaction;
        }
    }
}
