/*
 * A PdfArchitectOfferViewModelBase step with no changes, so the base class alone decides when it
 * is required and how the answer is stored.
 */
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Interfaces;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class ArchitectBusinessViewModel : PdfArchitectOfferViewModelBase
    {
        public ArchitectBusinessViewModel(IEditionProperties editionProperties, IPdfArchitectHelper pdfArchitectHelper)
            : base(editionProperties, pdfArchitectHelper)
        {
        }
    }
}
