// Stand-in for the taldario.Obsidian MVVM library (not served): interactions, the views that
// answer them, the blocking invoker and the request that a window answers with an overlay.
using System.Threading.Tasks;
using taldario.Obsidian.Interaction;

namespace taldario.Obsidian.Trigger
{
    public interface IInteractionRequest
    {
        Task<T> RaiseAsync<T>(T interaction) where T : class, IInteraction;
    }
}
