/*
 * Adds a second offer step. It appears only when the user input shows that the first offer was
 * declined and the base offer conditions still hold. Its answer is also recorded as accepted or
 * declined.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Interfaces;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>
    /// Offered once more where the user did not select PDF Architect.
    /// </summary>
    public class ArchitectSecondChanceViewModel : PdfArchitectOfferViewModelBase
    {
        public ArchitectSecondChanceViewModel(IEditionProperties editionProperties, IPdfArchitectHelper pdfArchitectHelper)
            : base(editionProperties, pdfArchitectHelper)
        {
        }

        public override bool IsStepRequired(UserInput userInput) => !userInput.PdfArchitectIsSelected && base.IsStepRequired(userInput);

        protected override void Answer(bool install)
        {
            // The second-chance answer is recorded before the base call, because base.Answer
            // completes the step and the waiting workflow may go on at once. The base call then
            // overwrites the selection flag with this answer.
            UserInput.PdfArchitectSecondChanceSelection = install ? PdfArchitectSecondChance.Accepted : PdfArchitectSecondChance.Declined;
            base.Answer(install);
        }
    }
}
