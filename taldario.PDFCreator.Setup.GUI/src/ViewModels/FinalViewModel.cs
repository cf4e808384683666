/*
 * The last step. Four commands open fixed support addresses through the injected URL command. The
 * start command opens the installed executable, completes the step and closes the window. It is
 * enabled only when the shared setup status reports a successful install, and it is checked again
 * when the step starts. FreeFinalViewModel only sets ShowPrioritySupport to false; its priority
 * support command still exists.
 */
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>
    /// Links to help and support, and the start of the installed program; closing ends the setup.
    /// </summary>
    public class FinalViewModel : WorkflowViewModelBase
    {
        private readonly ISetupStatusProvider _setupStatusProvider;

        public FinalViewModel(IUrlOpenCommand urlOpenCommand, ISetupStatusProvider setupStatusProvider)
        {
            _setupStatusProvider = setupStatusProvider;
            UserGuideCommand = OpenUrl(urlOpenCommand, "https://go.vendor-site.example/pdfcreator/setup/user-guide");
            KnowledgeBaseCommand = OpenUrl(urlOpenCommand, "https://go.vendor-site.example/pdfcreator/setup/knowledge-base");
            CommunitySupportCommand = OpenUrl(urlOpenCommand, "https://go.vendor-site.example/pdfcreator/setup/community-support");
            PrioritySupportCommand = OpenUrl(urlOpenCommand, "https://go.vendor-site.example/pdfcreator/setup/priority-support");
            // The can-execute check reads the shared status each time it is asked, so it reflects
            // the install result once RaiseCanExecuteChanged runs.
            StartCommand = new DelegateCommand(_ => StartProgram(), _ => _setupStatusProvider.Status.InstalledSuccessfully());
        }

        public ICommand UserGuideCommand { get; }
        public ICommand KnowledgeBaseCommand { get; }
        public ICommand CommunitySupportCommand { get; }
        public ICommand PrioritySupportCommand { get; }
        public DelegateCommand StartCommand { get; }
        public virtual bool ShowPrioritySupport => true;

        /// <summary>
        /// The view reads the start button's state when it binds; the install's outcome is known
        /// only now.
        /// </summary>
        protected override Task OnStepStarted()
        {
            StartCommand.RaiseCanExecuteChanged();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Captures one address in a command that ignores its own parameter and passes the address
        /// to the given command.
        /// </summary>
        private static ICommand OpenUrl(ICommand urlOpenCommand, string url) => new DelegateCommand(_ => urlOpenCommand.Execute(url));

        private void StartProgram()
        {
            // The executable name is joined directly onto UserInput.InstallDirectory, the folder
            // stored by the start step.
            UrlOpenCommand.Open(Path.Combine(UserInput.InstallDirectory, "PDFCreator.exe"));
            // The step is completed before the close request, so the workflow's wait ends before
            // the window closes.
            CompleteStep();
            RequestClosing();
        }

        /// <summary>
        /// Closes without the warning that the base class asks for by default.
        /// </summary>
        public override CloseButtonAction CloseButton() => CloseButtonAction.Close;
    }

    /// <summary>
    /// The free edition has no priority support.
    /// </summary>
    public class FreeFinalViewModel : FinalViewModel
    {
        public FreeFinalViewModel(IUrlOpenCommand urlOpenCommand, ISetupStatusProvider setupStatusProvider)
            : base(urlOpenCommand, setupStatusProvider)
        {
        }

        public override bool ShowPrioritySupport => false;
    }
}
