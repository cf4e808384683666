using System;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.Shared
{
    /// <summary>
    /// What one install check reports of a setup run and of the machine.
    /// </summary>
    public class InstallCheckMetric
    {
        public string InstallId { get; set; } = "";
        public string MachineName { get; set; } = "";
        public Version WindowsVersion { get; set; }
        public string Architecture { get; set; } = "";
        public bool IsTerminalServer { get; set; }
        public List<string> AdditionalComponents { get; set; } = new List<string>();
        public bool AdvancedSettingsOpened { get; set; }
        public string Campaign { get; set; } = "";
        public bool DeferredLicenseCheck { get; set; }
        public int Duration { get; set; }
        public ExitReason ExitReason { get; set; }
        public ExitStatus ExitStatus { get; set; }
        public WorkflowStep ExitWorkflowStep { get; set; }
        public bool IsUpdate { get; set; }
        public string LanguageIso2LetterCode { get; set; } = "";
        public Version PdfArchitectInstalledVersion { get; set; }
        public bool PdfArchitectLatestAlreadyInstalled { get; set; }
        public PdfArchitectSecondChance PdfArchitectSecondChance { get; set; }
        public bool PdfArchitectUnselected { get; set; }
        public string Product { get; set; } = "";
        public SetupMode SetupMode { get; set; }
        public SetupType SetupType { get; set; }
        public Version Version { get; set; }
    }
}
