/*
 * Tests for the setup wizard's view models, driven through their commands and through
 * ExecuteWorkflowStep, whose returned task stays open until the page finishes. A message view
 * model is checked on its own. Other pages share one SetupStatusProvider, whose Status the tests
 * set and read. They also share one mocked interaction request, whose RaiseAsync replies are
 * scripted by Answer and recorded in _shown. Licence and installer behaviour is either the real
 * checkers or the FakeSetupRunner, which lets the test decide when the install ends and what
 * progress it reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Moq;
using ProjectConstants;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Interfaces;
using taldario.PDFCreator.Setup.Shared.Translations;
using taldario.LicenseValidator.Interface;
using Translatable;
using Xunit;

namespace Setup.Tests
{
    public class ViewModelTests
    {
        /// <summary>
        /// One translation updater serves every view model built here; the asserted captions and
        /// messages are the texts these view models produce through it.
        /// </summary>
        private readonly ITranslationUpdater _translationUpdater = new TranslationUpdater(new TranslationFactory());
        /// <summary>
        /// Passed into the view models under test, so the assertions read the same Status object
        /// that the steps write.
        /// </summary>
        private readonly SetupStatusProvider _status = new SetupStatusProvider();
        private readonly Mock<IInteractionRequest> _request = new Mock<IInteractionRequest>();
        /// <summary>
        /// Collects every message raised through _request while a script from Answer is active, in
        /// the order they were raised.
        /// </summary>
        private readonly List<MessageInteraction> _shown = new List<MessageInteraction>();

        /// <summary>
        /// Scripts replies for messages raised through _request. Each message takes the next
        /// response and the last response repeats, so for Answer(Retry, Cancel) the first message
        /// gets Retry and every later one gets Cancel. Calling Answer again replaces the script but
        /// does not clear _shown, so indices keep counting from the first message of the test. With
        /// no responses, Peek throws as soon as a message is raised.
        /// </summary>
        private void Answer(params MessageResponse[] responses)
        {
            var answers = new Queue<MessageResponse>(responses);
            _request.Setup(r => r.RaiseAsync(It.IsAny<MessageInteraction>())).Returns<MessageInteraction>(m =>
            {
                // Dequeue only while more than one answer remains: with two queued the first call
                // takes one and leaves one, and every later call peeks that last one.
                m.Response = answers.Count > 1 ? answers.Dequeue() : answers.Peek();
                _shown.Add(m);
                return Task.FromResult(m);
            });
        }

        /// <summary>
        /// Each row gives the expected captions and the response each button writes. A null caption
        /// means the button is absent: its command reports it cannot execute, and executing it
        /// leaves the preset Skip in place. InteractionFinished still counts four, one per executed
        /// command, whatever the options.
        /// </summary>
        [Theory]
        [InlineData(MessageOptions.OK, "_OK", null, null, MessageResponse.OK, MessageResponse.Skip, MessageResponse.Skip)]
        [InlineData(MessageOptions.OKCancel, "_OK", null, "_Cancel", MessageResponse.OK, MessageResponse.Skip, MessageResponse.Cancel)]
        [InlineData(MessageOptions.MoreInfoCancel, "_More information", null, "_Cancel", MessageResponse.MoreInfo, MessageResponse.Skip, MessageResponse.Cancel)]
        [InlineData(MessageOptions.RetryCancel, "_Retry", null, "_Cancel", MessageResponse.Retry, MessageResponse.Skip, MessageResponse.Cancel)]
        [InlineData(MessageOptions.YesNo, "_Yes", null, "_No", MessageResponse.Yes, MessageResponse.Skip, MessageResponse.No)]
        [InlineData(MessageOptions.YesNoCancel, "_Yes", "_No", "_Cancel", MessageResponse.Yes, MessageResponse.No, MessageResponse.Cancel)]
        [InlineData(MessageOptions.YesCancel, "_Yes", null, "_Cancel", MessageResponse.Yes, MessageResponse.Skip, MessageResponse.Cancel)]
        public void MessageViewModel_ButtonsAndResponses(MessageOptions options, string left, string middle, string right,
            MessageResponse leftResponse, MessageResponse middleResponse, MessageResponse rightResponse)
        {
            var viewModel = new MessageViewModel(_translationUpdater);
            var finished = 0;
            viewModel.InteractionFinished += (_, _) => finished++;
            MessageInteraction Show()
            {
                // A fresh interaction for each button, preset to Skip, so a button that writes no
                // response is visible as Skip rather than as the previous button's value.
                var interaction = new MessageInteraction("text", options, MessageIcon.Info) { Response = MessageResponse.Skip };
                viewModel.SetInteraction(interaction);
                return interaction;
            }

            var shown = Show();
            Assert.Equal((left, middle, right), (viewModel.LeftButtonContent, viewModel.MiddleButtonContent, viewModel.RightButtonContent));
            Assert.Equal(middle != null, viewModel.MiddleButtonCommand.CanExecute(null));
            Assert.Equal(right != null, viewModel.RightButtonCommand.CanExecute(null));

            viewModel.LeftButtonCommand.Execute(null);
            Assert.Equal(leftResponse, shown.Response);
            shown = Show();
            viewModel.MiddleButtonCommand.Execute(null);
            Assert.Equal(middleResponse, shown.Response);
            shown = Show();
            viewModel.RightButtonCommand.Execute(null);
            Assert.Equal(rightResponse, shown.Response);
            shown = Show();
            viewModel.CancelCommand.Execute(null);
            Assert.Equal(MessageResponse.Cancel, shown.Response);
            Assert.Equal(4, finished);
        }

        /// <summary>
        /// Builds the server service-account page with a picker that always returns DOMAIN\picked
        /// and a fresh logon mock. It starts the step on input holding "old" credentials, so a test
        /// can see whether Apply overwrote them; the returned step task completes only when Apply
        /// succeeds.
        /// </summary>
        private (ServiceConfigViewModelServer viewModel, Mock<IServiceLogonCheckHelper> logon, UserInput input, Task step) ServiceConfig()
        {
            var logon = new Mock<IServiceLogonCheckHelper>();
            var picker = new Mock<IDirectoryObjectPicker>();
            picker.Setup(p => p.InvokePickUser()).Returns(new PickerResult { Success = true, Name = @"DOMAIN\picked" });
            var viewModel = new ServiceConfigViewModelServer(_translationUpdater, picker.Object, _request.Object, logon.Object, _status);
            var input = new UserInput { ServiceUsername = "old", ServicePassword = "old" };
            return (viewModel, logon, input, viewModel.ExecuteWorkflowStep(input));
        }

        /// <summary>
        /// Each row maps the error code from GetLastWin32Error to the shown message. A
        /// whitespace-only user name gets the select-a-user message even with error 1326.
        /// </summary>
        [Theory]
        [InlineData("user", 1326, "The logon failed. Please check the user name and password.")]
        [InlineData("user", 1385, "The user does not have the right to log on as a service.")]
        [InlineData("user", 5, "The logon check failed with error 5.")]
        [InlineData(" ", 1326, "Please select a user or use the system account.")]
        public async Task ServiceAccount_LogonFailureShowsItsMessageAndKeepsTheStepOpen(string user, int error, string message)
        {
            var (viewModel, logon, _, step) = ServiceConfig();
            // CanLogon is not set up, so the loose mock returns false and every logon attempt in
            // these rows fails.
            logon.Setup(l => l.GetLastWin32Error()).Returns(error);
            Answer(MessageResponse.OK);
            viewModel.Username = user;

            await viewModel.ApplyCommand.ExecuteAsync(null);

            Assert.Equal(message, Assert.Single(_shown).Text);
            // After a failure exactly one message is shown and the step stays open, so the user
            // can correct the account and apply again.
            Assert.False(step.IsCompleted);
        }

        [Fact]
        public async Task ServiceAccount_SystemAccountClearsTheCredentials_PickedUserIsCheckedAndCompletesTheStep()
        {
            // With the system account chosen, Apply completes the step and writes empty strings
            // over the "old" credentials without any logon setup.
            var (viewModel, logon, input, step) = ServiceConfig();
            viewModel.UseSystemAccount = true;
            await viewModel.ApplyCommand.ExecuteAsync(null);
            Assert.True(step.IsCompleted);
            Assert.Equal(("", ""), (input.ServiceUsername, input.ServicePassword));

            (viewModel, logon, input, step) = ServiceConfig();
            // SetUserCommand takes the user name from the picker. CanLogon returns true only for
            // that exact name with "pw", so the step completes only if Apply checks the picked
            // name.
            viewModel.SetUserCommand.Execute(null);
            viewModel.Password = "pw";
            logon.Setup(l => l.CanLogon(@"DOMAIN\picked", "pw")).Returns(true);
            await viewModel.ApplyCommand.ExecuteAsync(null);
            Assert.True(step.IsCompleted);
            Assert.Equal((@"DOMAIN\picked", "pw"), (input.ServiceUsername, input.ServicePassword));

            // The view model holds the same status object, so marking an update makes this page no
            // longer required.
            _status.Status.IsUpdate = true;
            Assert.False(viewModel.IsStepRequired(input));
        }

        /// <summary>
        /// RunInstall hands back Result's task, so the installation ends only when the test sets a
        /// result. Report and Action raise the runner events the progress pages listen to.
        /// </summary>
        private class FakeSetupRunner : ISetupRunner
        {
            public readonly TaskCompletionSource<InstallResult> Result = new TaskCompletionSource<InstallResult>();
            public string VersionString => "6.0.0";
            public string LogFile => "";
            public int MsiErrorCode => 0;
            public event EventHandler<ProgressEventArgs> ProgressPercentageChanged;
            public event EventHandler<string> CurrentActionChanged;
            public void InitSetup() { }
            public Task<InstallResult> RunInstall(UserInput userInput) => Result.Task;
            public void Report(int current, int total) => ProgressPercentageChanged?.Invoke(this, new ProgressEventArgs(current, total));
            public void Action(string name) => CurrentActionChanged?.Invoke(this, name);
        }

        [Fact]
        public async Task Progress_FollowsTheInstallerForwardOnly_AndEndsAt100WithTheResultInTheStatus()
        {
            var runner = new FakeSetupRunner();
            var viewModel = new ProgressViewModel(_translationUpdater, runner, _status);
            var step = viewModel.ExecuteWorkflowStep(new UserInput());

            // The status already reports InstallationNotCompleted as soon as the step starts,
            // before the runner reports anything.
            Assert.Equal(ExitReason.InstallationNotCompleted, _status.Status.ExitReason);
            runner.Action("Copying files");
            runner.Report(3, 8);
            // 3 of 8 shows as 37, the integer result of 3 * 100 / 8 = 37.5.
            Assert.Equal((37, "Copying files"), (viewModel.Progress, viewModel.CurrentActionName));
            // A lower value (1 of 8, 12) and a report with total 0 both leave the bar at 37, so
            // progress never moves backwards and a zero total is ignored.
            runner.Report(1, 8);
            runner.Report(5, 0);
            Assert.Equal(37, viewModel.Progress);

            runner.Result.SetResult(new InstallResult { ExitCode = 1603, ExitReason = ExitReason.InstallationNotCompleted, ExitStatus = ExitStatus.ExitWithError });
            await step;

            // Once the install task ends, the bar jumps to 100 and the action text is replaced.
            Assert.Equal((100, "Please wait..."), (viewModel.Progress, viewModel.CurrentActionName));
            // The result's exit code and exit status are copied into the status, which is then
            // marked completed.
            Assert.Equal((1603, ExitStatus.ExitWithError, true), (_status.Status.MsiExitCode, _status.Status.ExitStatus, _status.Status.IsCompleted));
        }

        [Fact]
        public async Task ProgressAdOffer_ShowsItsPanelForTheMinimumTime()
        {
            var runner = new FakeSetupRunner();
            var viewModel = new ProgressAdOfferViewModel(_translationUpdater, runner, _status) { MinimumDisplayTime = TimeSpan.FromMilliseconds(300) };
            // The install result is set before the step starts, so only MinimumDisplayTime can
            // keep the step from finishing at once.
            runner.Result.SetResult(new InstallResult());

            var step = viewModel.ExecuteWorkflowStep(new UserInput());

            Assert.False(step.IsCompleted);
            await step;
            Assert.Equal(100, viewModel.Progress);
        }

        [Fact]
        public async Task ExclusiveAsyncCommands_ShareOneLockWhileEitherRuns()
        {
            // Both commands take the same lock, so either one running blocks the other.
            var commandLock = new taldario.PDFCreator.Setup.GUI.Lock();
            var running = new TaskCompletionSource<object>();
            var first = new ExclusiveAsyncCommand(_ => running.Task, commandLock);
            // ToExclusive wraps a plain AsyncCommand with the shared lock; its body throws to show
            // that a failing run still releases the lock.
            var second = new taldario.Obsidian.AsyncCommand(_ => throw new InvalidOperationException()).ToExclusive(commandLock);

            var firstRun = first.ExecuteAsync(null);
            Assert.True(first.IsExecuting);
            Assert.False(second.CanExecute(null));
            running.SetResult(null);
            await firstRun;
            Assert.True(second.CanExecute(null));

            // The exception reaches the awaiting caller, and afterwards the lock is free again:
            // the first command can execute and the second no longer reports executing.
            await Assert.ThrowsAsync<InvalidOperationException>(() => second.ExecuteAsync(null));
            Assert.True(first.CanExecute(null));
            Assert.False(second.IsExecuting);
        }

        [Fact]
        public void RunningApps_RequiredWhileAProgramOfTheProductRuns()
        {
            // Checked before the mutex exists, so with nothing running the step is not required.
            Assert.False(new CheckForRunningAppsViewModel(_request.Object, _status).IsStepRequired(new UserInput()));
            // Creating and owning the named mutex stands for a running HotFolder program; `using`
            // releases it when the test ends.
            using var mutex = new Mutex(true, MutexNames.HotFolder.Mutex);

            var viewModel = new CheckForRunningAppsViewModel(_request.Object, _status);
            // The first message answers Retry, the check runs again and still finds the mutex, and
            // the second message answers Cancel.
            Answer(MessageResponse.Retry, MessageResponse.Cancel);
            var closed = false;
            viewModel.ClosingRequest += (_, _) => closed = true;
            Assert.True(viewModel.IsStepRequired(new UserInput()));
            var step = viewModel.ExecuteWorkflowStep(new UserInput());

            Assert.Equal(2, _shown.Count);
            Assert.Contains("HotFolder", _shown[0].Text);
            // Cancel raises ClosingRequest, records Cancelled in the status, and leaves the step
            // unfinished.
            Assert.Equal((true, ExitStatus.Cancelled, false), (closed, _status.Status.ExitStatus, step.IsCompleted));
        }

        /// <summary>
        /// Rows: Architect already selected, not selected and not installed, or not selected with a
        /// version installed. The last column says whether the step is answered with Install (true)
        /// or Skip (false).
        /// </summary>
        [Theory]
        [InlineData(true, null, false, false)]
        [InlineData(false, null, true, true)]
        [InlineData(false, "9.0", false, false)]
        public void PdfArchitectOffers_AreRequiredWhereAllowedAndSetTheSelection(bool selected, string installed, bool secondChanceRequired, bool answer)
        {
            var architect = new Mock<IPdfArchitectHelper>();
            architect.Setup(a => a.IsLatestVersionIsInstalled()).Returns(installed != null);
            var secondChance = new ArchitectSecondChanceViewModel(new FreeEditionProperties(), architect.Object);
            var input = new UserInput { PdfArchitectIsSelected = selected };

            // The free-edition second chance is required only when Architect is neither selected
            // nor installed. The professional business offer depends only on whether it is
            // installed. The server edition never offers it in these rows.
            Assert.Equal(secondChanceRequired, secondChance.IsStepRequired(input));
            Assert.Equal(installed == null, new ArchitectBusinessViewModel(new ProfessionalEditionProperties(), architect.Object).IsStepRequired(input));
            Assert.False(new ArchitectBusinessViewModel(new ServerEditionProperties(), architect.Object).IsStepRequired(input));

            // The step is executed even in rows where it is not required; the chosen button alone
            // decides the selection and the recorded second-chance answer.
            var step = secondChance.ExecuteWorkflowStep(input);
            (answer ? secondChance.InstallCommand : secondChance.SkipCommand).Execute(null);
            Assert.True(step.IsCompleted);
            Assert.Equal(answer, input.PdfArchitectIsSelected);
            Assert.Equal(answer ? PdfArchitectSecondChance.Accepted : PdfArchitectSecondChance.Declined, input.PdfArchitectSecondChanceSelection);
        }

        /// <summary>
        /// Builds a licence check on the given checker builder. The professional-edition registry
        /// helper sits on a FakeRegistry, and messages go through the scripted _request.
        /// </summary>
        private InteractiveLicenseCheck LicenseCheck(ILicenseCheckerBuilder builder)
            => new InteractiveLicenseCheck(builder, new LicenseStatusHelper(), new LicenseKeySyntaxChecker(), _request.Object,
                new PDFCreatorRegistryHelper(new FakeRegistry(), new ProfessionalEditionProperties()));

        [Fact]
        public async Task Start_FreeEditionCompletesWithTheInstallFolder_LicensedKeyIsRefusedAndOfflineActivationOffered()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            var free = new StartViewModel(new FreeEditionProperties(), new InstallDirectoryHelper(new FreeEditionProperties()), _request.Object,
                LicenseCheck(new EmptyLicenseCheckerBuilder()), new Mock<IPdfArchitectHelper>().Object);
            // The free edition ignores the licence key and completes on Install, appending
            // PDFCreator to the chosen folder.
            var input = new UserInput { InstallDirectory = folder, LicenseKey = "ignored" };
            var step = free.ExecuteWorkflowStep(input);
            await free.InstallCommand.ExecuteAsync(null);
            Assert.True(step.IsCompleted);
            Assert.Equal(Path.Combine(folder, "PDFCreator"), input.InstallDirectory);

            var licensed = LicenseCheck(new LicenseCheckerBuilder());
            var professional = new StartViewModel(new ProfessionalEditionProperties(), new InstallDirectoryHelper(new ProfessionalEditionProperties()),
                _request.Object, licensed, new Mock<IPdfArchitectHelper>().Object);
            input = new UserInput { InstallDirectory = folder, LicenseKey = "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY-Z0123" };
            step = professional.ExecuteWorkflowStep(input);
            // OK acknowledges the first message, whose text is the refusal; the second answer
            // decides the outcome, and No leaves the step open.
            Answer(MessageResponse.OK, MessageResponse.No);
            await professional.InstallCommand.ExecuteAsync(null);
            Assert.False(step.IsCompleted);
            Assert.Equal("The license server refused the activation.", _shown[0].Text);

            // Same key again, this time answering Yes to the second message: the step completes
            // with offline activation chosen.
            Answer(MessageResponse.OK, MessageResponse.Yes);
            await professional.InstallCommand.ExecuteAsync(null);
            Assert.True(step.IsCompleted && input.UsesOfflineActivation);

            // UsesOfflineActivation set by the Start page makes the offline page required;
            // activating with the text "activation" does not complete its step.
            var offline = new OfflineActivationViewModel(licensed);
            Assert.True(offline.IsStepRequired(input));
            step = offline.ExecuteWorkflowStep(input);
            offline.ActivationText = "activation";
            await offline.ActivateCommand.ExecuteAsync(null);
            Assert.False(step.IsCompleted);

            // With the licensed builder, the trial page is skipped for the input that chose
            // offline activation but required for a fresh input. With the empty builder it is
            // never required.
            var trial = new TrialExpiredViewModel(licensed);
            Assert.False(trial.IsStepRequired(input));
            Assert.True(trial.IsStepRequired(new UserInput()));
            Assert.False(new TrialExpiredViewModel(LicenseCheck(new EmptyLicenseCheckerBuilder())).IsStepRequired(new UserInput()));
            // The temporary folder is deleted only if every assertion above passes.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void FinalAndError_OpenTheirPagesAndMarkTheOutcome()
        {
            var url = new Mock<IUrlOpenCommand>();
            var final = new FreeFinalViewModel(url.Object, _status);
            final.UserGuideCommand.Execute(null);
            final.PrioritySupportCommand.Execute(null);
            // Only the user-guide call is verified; the priority-support call is executed but its
            // URL is not checked.
            url.Verify(u => u.Execute(It.Is<object>(o => ((string)o).EndsWith("user-guide"))));

            var error = new ErrorViewModel(_status, new Mock<ILoggingHelper>().Object);
            // ShowError records the exception message and marks the shared status as a critical
            // error, so installation is not successful.
            error.ShowError(new InvalidOperationException("broken"));
            Assert.Equal("broken", error.ErrorMessage);
            Assert.Equal((ExitStatus.ExitWithError, ExitReason.CriticalError), (_status.Status.ExitStatus, _status.Status.ExitReason));
            Assert.False(_status.Status.InstalledSuccessfully());
            // The final page reads the same status, so its start command is disabled after the
            // error.
            Assert.False(final.StartCommand.CanExecute(null));
            var refreshed = false;
            final.StartCommand.CanExecuteChanged += (_, _) => refreshed = true;
            // Executing the final step raises CanExecuteChanged on the start command, so bound
            // buttons re-read its state.
            final.ExecuteWorkflowStep(new UserInput());
            Assert.True(refreshed);
        }
    }
}
