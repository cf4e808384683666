/*
 * Tests each launch condition on its own with mocked helpers. Each test shares one
 * SetupStatusProvider, whose status the condition writes, and an invoker mock that, once Answer
 * has run, answers every message and records it in _shown. In these tests CheckCondition(false)
 * never brings a message to the invoker while CheckCondition(true) may, and where both are called
 * they return the same exit reason.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Moq;
using taldario.Banners;
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.LaunchConditions;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using Translatable;
using WixSharpHelpers;
using Xunit;

namespace Setup.Tests
{
    public class LaunchConditionTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with an empty status,
        /// fresh mocks and an empty _shown.
        /// </summary>
        private readonly ITranslationFactory _translations = new TranslationFactory();
        private readonly SetupStatusProvider _status = new SetupStatusProvider();
        private readonly Mock<IInteractionInvoker> _invoker = new Mock<IInteractionInvoker>();
        private readonly Mock<IUrlOpenCommand> _url = new Mock<IUrlOpenCommand>();
        private readonly List<MessageInteraction> _shown = new List<MessageInteraction>();

        /// <summary>
        /// The user answers every message with the response.
        /// </summary>
        private void Answer(MessageResponse response)
        {
            // Sets the response on the MessageInteraction before the condition reads it back; a
            // later call to Answer replaces this setup, since Moq uses the last matching one.
            _invoker.Setup(i => i.Invoke(It.IsAny<MessageInteraction>())).Callback<MessageInteraction>(m =>
            {
                m.Response = response;
                _shown.Add(m);
            });
        }

        [Theory]
        [InlineData(Architecture.X64, true)]
        [InlineData(Architecture.Arm, false)]
        public void Architecture_BlocksWhatTheSetupDoesNotSupport(Architecture architecture, bool supported)
        {
            var helper = new Mock<IArchitectureHelper>();
            helper.Setup(h => h.GetArchitecture()).Returns(architecture);
            Answer(MessageResponse.OK);
            var condition = new IsSupportedArchitectureLaunchCondition(_translations, _status, _invoker.Object, helper.Object);

            // X64 passes with None, while Arm gives UnsupportedArchitecture, which is also written
            // to the status, and its one message names the architecture.
            var expected = supported ? ExitReason.None : ExitReason.UnsupportedArchitecture;
            Assert.Equal(expected, condition.CheckCondition(false));
            Assert.Equal(expected, _status.Status.ExitReason);
            Assert.Empty(_shown);
            Assert.Equal(expected, condition.CheckCondition(true));
            Assert.Equal(supported ? 0 : 1, _shown.Count);
            if (!supported)
                Assert.Contains("Arm", _shown[0].Text);
        }

        [Theory]
        [InlineData("5.0.0.0", false, ExitReason.None, true)]
        [InlineData("6.0.0.0", false, ExitReason.None, false)]
        [InlineData("7.0.0.0", false, ExitReason.CriticalError, false)]
        [InlineData(null, false, ExitReason.None, false)]
        [InlineData(null, true, ExitReason.None, true)]
        public void OlderVersion_DetectsUpdatesAndBlocksANewerInstalledVersion(string installed, bool innoSetup, ExitReason expected, bool isUpdate)
        {
            var msi = new Mock<IMsiHelper>();
            msi.Setup(m => m.GetInstalledVersion(It.IsAny<Guid>())).Returns(installed == null ? null : new Version(installed));
            var inno = new Mock<IInnoSetupHelper>();
            inno.Setup(i => i.IsProductInstalled(It.IsAny<string>())).Returns(innoSetup);
            var version = new Mock<ICurrentVersionHelper>();
            version.Setup(v => v.GetApplicationVersion()).Returns(new Version(6, 0, 0, 0));
            Answer(MessageResponse.OK);
            var condition = new DoNotInstallOlderVersionLaunchCondition(_translations, version.Object, _status, inno.Object,
                _invoker.Object, msi.Object, new FreeEditionProperties());

            Assert.Equal(expected, condition.CheckCondition(true));
            Assert.Equal(isUpdate, _status.Status.IsUpdate);
            Assert.Equal(expected, _status.Status.ExitReason);
            Assert.Equal(expected == ExitReason.CriticalError ? 1 : 0, _shown.Count);
        }

        [Fact]
        public void IncompatiblePrograms_AreListedWithTheEdition()
        {
            var programs = new Mock<IInstalledProgramsHelper>();
            programs.Setup(p => p.GetInstalledMsiPrograms(It.IsAny<IEnumerable<Guid>>(), false)).Returns(new List<string> { "Old MSI" });
            programs.Setup(p => p.GetInstalledInnoSetupPrograms(It.IsAny<IEnumerable<string>>())).Returns(new List<string> { "Old Inno" });
            Answer(MessageResponse.OK);
            var condition = new IncompatibleProgramIsInstalledLaunchCondition(_translations, _status, _invoker.Object, programs.Object,
                new ServerEditionProperties());

            Assert.Equal(ExitReason.UninstallRequired, condition.CheckCondition(true));
            Assert.Equal(ExitReason.UninstallRequired, _status.Status.ExitReason);
            Assert.Contains("PDFCreator Server cannot", _shown[0].Text);
            // The message names the edition and lists the MSI programs before the inno ones, one
            // per line.
            Assert.Contains("Old MSI\nOld Inno", _shown[0].Text);

            // With both lists empty the same instance passes, so the programs are looked up on
            // each check.
            programs.Setup(p => p.GetInstalledMsiPrograms(It.IsAny<IEnumerable<Guid>>(), false)).Returns(new List<string>());
            programs.Setup(p => p.GetInstalledInnoSetupPrograms(It.IsAny<IEnumerable<string>>())).Returns(new List<string>());
            Assert.Equal(ExitReason.None, condition.CheckCondition(true));
        }

        [Theory]
        [InlineData(false, false, MessageResponse.Yes, ExitReason.None, ExitReason.None)]
        [InlineData(true, false, MessageResponse.Yes, ExitReason.UnsupportedOS, ExitReason.None)]
        [InlineData(true, false, MessageResponse.No, ExitReason.UnsupportedOS, ExitReason.None)]
        [InlineData(true, true, MessageResponse.MoreInfo, ExitReason.None, ExitReason.EnterpriseMultiSessionDetected)]
        [InlineData(true, true, MessageResponse.Cancel, ExitReason.None, ExitReason.EnterpriseMultiSessionDetected)]
        public void TerminalServerAndMultiSession_BlockAndOpenTheInfoPageOnlyOnRequest(bool terminalServer, bool multiSession,
            MessageResponse answer, ExitReason terminalServerResult, ExitReason multiSessionResult)
        {
            var detection = new Mock<ITerminalServerDetection>();
            detection.Setup(d => d.IsTerminalServer()).Returns(terminalServer);
            detection.Setup(d => d.IsWindowsEnterpriseMultiSession()).Returns(multiSession);
            Answer(answer);
            // The terminal server condition returns UnsupportedOS only when the machine is not
            // multi-session. On a multi-session machine only the other condition blocks, with
            // EnterpriseMultiSessionDetected, and the user's answer never changes either result.
            var conditions = new ILaunchCondition[]
            {
                new DoNotInstallOnTerminalServerLaunchCondition(_translations, detection.Object, _url.Object, _status, _invoker.Object),
                new DoNotInstallOnEnterpriseMultiSessionLaunchCondition(_translations, detection.Object, _url.Object, _status, _invoker.Object)
            };

            Assert.Equal(terminalServerResult, conditions[0].CheckCondition(false));
            Assert.Equal(multiSessionResult, conditions[1].CheckCondition(false));
            Assert.Empty(_shown);
            // Array.ConvertAll calls both conditions with true, in array order.
            Assert.Equal(new[] { terminalServerResult, multiSessionResult }, Array.ConvertAll(conditions, c => c.CheckCondition(true)));
            // The info page opens once, for Yes to the terminal server message or MoreInfo to the
            // multi-session one. No and Cancel open nothing, and the false calls open nothing
            // since they show no message.
            var opensUrl = answer == MessageResponse.Yes && terminalServer || answer == MessageResponse.MoreInfo;
            _url.Verify(u => u.Execute(It.IsAny<object>()), opensUrl ? Times.Once() : Times.Never());
        }

        [Fact]
        public void StandbyShutdown_BlocksOnlyUnattendedRuns_AndBannerPreloadNeverBlocks()
        {
            var standby = new Mock<IPDFCreatorStandbyHelper>();
            var condition = new ShutdownPDFCreatorStandbyLaunchCondition(standby.Object);

            // With true, the standby shutdown is started with ShutdownAsync; with false, Shutdown
            // is called with a five-second timeout; both return None.
            Assert.Equal(ExitReason.None, condition.CheckCondition(true));
            standby.Verify(s => s.ShutdownAsync());
            Assert.Equal(ExitReason.None, condition.CheckCondition(false));
            standby.Verify(s => s.Shutdown(TimeSpan.FromSeconds(5)));

            var loaded = new ManualResetEventSlim();
            var manager = new Mock<IBannerManager>();
            // LoadBanners sets the event and the test waits up to ten seconds for it, so loading
            // need not have happened by the time CheckCondition returns.
            manager.Setup(m => m.LoadBanners()).Callback(loaded.Set).Returns(System.Threading.Tasks.Task.CompletedTask);
            var factory = new Mock<IBannerManagerFactory>();
            // The factory returns this manager only for "de", the language of the default user
            // input set up below.
            factory.Setup(f => f.BuildBannerManager("de")).Returns(manager.Object);
            var userInputHelper = new Mock<IUserInputHelper>();
            userInputHelper.Setup(u => u.GenerateDefaultUserInput()).Returns(new UserInput { LanguageIso2LetterCode = "de" });

            Assert.Equal(ExitReason.None, new PreLoadBannersLaunchCondition(factory.Object, userInputHelper.Object).CheckCondition(true));
            Assert.True(loaded.Wait(TimeSpan.FromSeconds(10)));
        }
    }
}
