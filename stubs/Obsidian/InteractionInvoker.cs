// Stand-in for the taldario.Obsidian MVVM library (not served): interactions, the views that
// answer them, the blocking invoker and the request that a window answers with an overlay.
using System.Windows;
using taldario.Obsidian.Interaction;

namespace taldario.Obsidian
{
    /// <summary>
    /// Shows the registered view in a modal window.
    /// </summary>
    public class InteractionInvoker : IInteractionInvoker
    {
        private readonly InteractionViewRegistry _registry;

        public InteractionInvoker(InteractionViewRegistry registry)
        {
            _registry = registry;
        }

        public void Invoke<T>(T interaction) where T : class, IInteraction
        {
            var view = _registry.Show(interaction, out var viewModel, out var answered);
            var window = new Window
            {
                Content = view,
                Title = viewModel.Title,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ResizeMode = ResizeMode.NoResize
            };
            answered.ContinueWith(_ => window.Dispatcher.Invoke(window.Close));
            window.ShowDialog();
        }
    }
}
