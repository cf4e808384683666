// Stand-in for the taldario.Obsidian MVVM library (not served): interactions, the views that
// answer them, the blocking invoker and the request that a window answers with an overlay.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using taldario.Obsidian.Interaction;

namespace taldario.Obsidian.Interaction
{
    public interface IInteraction
    {
    }

    /// <summary>A view model that shows an interaction and says when the user has answered it.</summary>
    public interface IInteractionAware
    {
        string Title { get; }
        event EventHandler InteractionFinished;
        void SetInteraction(IInteraction interaction);
    }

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

    /// <summary>The view registered for each kind of interaction; its DataContext is an IInteractionAware view model.</summary>
    public class InteractionViewRegistry
    {
        private readonly Dictionary<Type, Func<FrameworkElement>> _views = new Dictionary<Type, Func<FrameworkElement>>();

        public void Register<TInteraction>(Func<FrameworkElement> createView) where TInteraction : IInteraction
            => _views[typeof(TInteraction)] = createView;

        /// <summary>A new view showing the interaction, and a task that ends when the user has answered.</summary>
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

namespace taldario.Obsidian
{
    public interface IInteractionInvoker
    {
        /// <summary>Shows the interaction and returns once the user has answered it.</summary>
        void Invoke<T>(T interaction) where T : class, IInteraction;
    }

    /// <summary>Shows the registered view in a modal window.</summary>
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

namespace taldario.Obsidian.Trigger
{
    public interface IInteractionRequest
    {
        Task<T> RaiseAsync<T>(T interaction) where T : class, IInteraction;
    }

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

        /// <summary>Gets the view to show over the window content, and null when it is to be hidden.</summary>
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
