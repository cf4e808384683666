// Stand-in for the taldario.Obsidian MVVM library (not served): interactions, the views that
// answer them, the blocking invoker and the request that a window answers with an overlay.
namespace taldario.Obsidian.Interaction
{
    public interface IInteraction
    {
    }
}
