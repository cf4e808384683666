/*
 * Loads the online version description asynchronously, yielding an IPdfCreatorOnlineVersion when
 * the task completes.
 */
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IOnlineVersionHelper
    {
        Task<IPdfCreatorOnlineVersion> LoadOnlineVersionAsync();
    }
}
