/*
 * Checks for an update and may install it, returning a boolean; the token allows cancelling the
 * check.
 */
using System.Threading;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IUpdateManager
    {
        Task<bool> CheckAndMaybeInstallUpdate(CancellationToken cancellationToken);
    }
}
