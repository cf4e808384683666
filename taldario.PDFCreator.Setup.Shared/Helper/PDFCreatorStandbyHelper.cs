using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using ProjectConstants;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// The standby instance holds the standby mutex while it runs.
    /// </summary>
    public class PDFCreatorStandbyHelper : IPDFCreatorStandbyHelper
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static bool IsStandbyRunning() => MutexNames.PdfCreatorStandby.IsHeld();

        public void ShutdownAsync() => Task.Run(() => Shutdown(TimeSpan.FromSeconds(30)));

        public void Shutdown(TimeSpan timeout)
        {
            if (!IsStandbyRunning())
                return;

            Logger.Info("Shutting down the PDFCreator standby instance");
            var stopwatch = Stopwatch.StartNew();
            foreach (var process in Process.GetProcessesByName(MutexNames.PdfCreatorStandby.DisplayName))
            {
                using (process)
                {
                    process.Kill();
                    process.WaitForExit((int)Math.Max(0, (timeout - stopwatch.Elapsed).TotalMilliseconds));
                }
            }

            while (IsStandbyRunning() && stopwatch.Elapsed < timeout)
                Thread.Sleep(100);
        }
    }
}
