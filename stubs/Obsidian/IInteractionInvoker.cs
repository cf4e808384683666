// Stand-in for the taldario.Obsidian MVVM library (not served): interactions, the views that
// answer them, the blocking invoker and the request that a window answers with an overlay.
using taldario.Obsidian.Interaction;

namespace taldario.Obsidian
{
    public interface IInteractionInvoker
    {
        /// <summary>
        /// Shows the interaction and returns once the user has answered it.
        /// </summary>
        void Invoke<T>(T interaction) where T : class, IInteraction;
    }
}
