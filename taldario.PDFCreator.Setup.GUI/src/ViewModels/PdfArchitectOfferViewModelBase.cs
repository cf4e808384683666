/*
 * Base for steps that offer an add-on install. A step is required when the edition offers the
 * add-on and its latest version is not already installed. The install and skip commands store the
 * answer in the user input and complete the step. Subclasses override Answer to record more before
 * calling the base.
 */
using System.Windows.Input;
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Interfaces;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>
    /// Offers PDF Architect where the edition and the installed version allow it.
    /// </summary>
    public abstract class PdfArchitectOfferViewModelBase : WorkflowViewModelBase
    {
        private readonly IEditionProperties _editionProperties;
        private readonly IPdfArchitectHelper _pdfArchitectHelper;

        protected PdfArchitectOfferViewModelBase(IEditionProperties editionProperties, IPdfArchitectHelper pdfArchitectHelper)
        {
            _editionProperties = editionProperties;
            _pdfArchitectHelper = pdfArchitectHelper;
            InstallCommand = new DelegateCommand(_ => Answer(true));
            SkipCommand = new DelegateCommand(_ => Answer(false));
        }

        public ICommand InstallCommand { get; }
        public ICommand SkipCommand { get; }

        /// <summary>
        /// Ignores the user input. Only the edition and the installed version decide.
        /// </summary>
        public override bool IsStepRequired(UserInput userInput) => IsOffered(_editionProperties, _pdfArchitectHelper);

        /// <summary>
        /// As UserInputHelper.ApplyRestrictions: offered by the edition and not installed in its
        /// latest version.
        /// </summary>
        public static bool IsOffered(IEditionProperties editionProperties, IPdfArchitectHelper pdfArchitectHelper)
            => editionProperties.OfferPdfArchitect != PdfArchitectOfferOptions.None && !pdfArchitectHelper.IsLatestVersionIsInstalled();

        protected virtual void Answer(bool install)
        {
            // Skip stores false as well, so the last answer given overwrites any earlier
            // selection.
            UserInput.PdfArchitectIsSelected = install;
            CompleteStep();
        }
    }
}
