/*
 * Handler awaited once the start view has loaded.
 */
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public interface IStartViewModel
    {
        Task StartView_OnLoaded();
    }
}
