using System;
using System.Windows;
using ProjectConstants;
using taldario.PDFCreator.Setup.GUI;

namespace taldario.PDFCreator.Setup
{
    public static class Program
    {
#if EDITION_PROFESSIONAL
        private const PDFCreatorProductId Edition = PDFCreatorProductId.PDFCreatorProfessional;
#elif EDITION_TERMINALSERVER
        private const PDFCreatorProductId Edition = PDFCreatorProductId.PDFCreatorTerminalServer;
#elif EDITION_SERVER
        private const PDFCreatorProductId Edition = PDFCreatorProductId.PDFCreatorServer;
#else
        private const PDFCreatorProductId Edition = PDFCreatorProductId.PDFCreatorFree;
#endif

        /// <summary>
        /// Runs the setup; the exit code is the ExitReason.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            var application = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            using (var container = Bootstrapper.BuildContainer(Edition))
            {
                var exitReason = container.GetInstance<SetupWorkflow>().Run(args);
                application.Shutdown();
                return (int)exitReason;
            }
        }
    }
}
