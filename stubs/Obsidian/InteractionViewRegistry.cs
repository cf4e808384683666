// Stand-in for the taldario.Obsidian MVVM library (not served): interactions, the views that
// answer them, the blocking invoker and the request that a window answers with an overlay.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace taldario.Obsidian.Interaction
{
    /// <summary>
    /// The view registered for each kind of interaction; its DataContext is an IInteractionAware
    /// view model.
    /// </summary>
    public class InteractionViewRegistry
    {
        private readonly Dictionary<Type, Func<FrameworkElement>> _views = new Dictionary<Type, Func<FrameworkElement>>();

        public void Register<TInteraction>(Func<FrameworkElement> createView) where TInteraction : IInteraction
            => _views[typeof(TInteraction)] = createView;

        /// <summary>
        /// A new view showing the interaction, and a task that ends when the user has answered.
        /// </summary>
        public FrameworkElement Show(IInteraction interaction, out IInteractionAware viewModel, out Task answered)
        {
            var view = _views[interaction.GetType()]();
            var aware = (IInteractionAware)view.DataContext;
            var completion = new TaskCompletionSource<object>();
            EventHandler finished = null;
            finished = (_, _) =>
            {
                aware.InteractionFinished -= finished;
                completion.TrySetResult(null);
            };
            aware.InteractionFinished += finished;
            aware.SetInteraction(interaction);
            viewModel = aware;
            answered = completion.Task;
            return view;
        }
    }
}
