using System;
using System.IO;
using NLog;
using NLog.Config;
using NLog.Targets;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    /// <summary>
    /// Writes the setup's log with NLog and copies the log files to the log folder at the end.
    /// </summary>
    public class LoggingHelper : ILoggingHelper
    {
        private readonly string _logFolder;

        public LoggingHelper(string logFolder)
        {
            _logFolder = logFolder;
            LogFilename = Path.Combine(Path.GetTempPath(), $"PDFCreatorSetup_{DateTime.Now:yyyyMMdd_HHmmss}_{Environment.ProcessId}.log");
        }

        public string LogFilename { get; }

        public void InitLogging()
        {
            var config = new LoggingConfiguration();
            var file = new FileTarget("setup")
            {
                FileName = LogFilename,
                Layout = "${longdate} [${level:uppercase=true}] ${logger}: ${message}${onexception:${newline}${exception:format=tostring}}"
            };
            config.AddRuleForAllLevels(file);
            LogManager.Configuration = config;
        }

        /// <summary>
        /// The setup's log and the installer's log go to the log folder, named after the exit
        /// reason.
        /// </summary>
        public void CopyLogFilesToFolder(UserInput userInput, ExitReason exitReason, string msiLogFile)
        {
            LogManager.GetCurrentClassLogger().Info($"Setup ends with {exitReason} in mode {userInput.SetupMode}");
            LogManager.Flush();
            Directory.CreateDirectory(_logFolder);
            foreach (var file in new[] { LogFilename, msiLogFile })
            {
                if (!string.IsNullOrEmpty(file) && File.Exists(file))
                    File.Copy(file, Path.Combine(_logFolder, $"{Path.GetFileNameWithoutExtension(file)}_{exitReason}{Path.GetExtension(file)}"), true);
            }
        }
    }
}
