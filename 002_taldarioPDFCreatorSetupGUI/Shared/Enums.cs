namespace taldario.PDFCreator.Setup.Shared
{
    public enum ExitReason
    {
        Success = 0,
        /// <summary>Same value as Success: what a passing launch condition returns.</summary>
        None = Success,
        CriticalError,
        EnterpriseMultiSessionDetected,
        ExitBecauseLicenseCheckFailed,
        ExitBecauseServiceLogonCheckFailed,
        ExitBecauseUserCouldNotWriteToInstallDir,
        InstallationNotCompleted,
        UninstallRequired,
        UnsupportedArchitecture,
        UnsupportedOS
    }

    public enum ExitStatus
    {
        Success,
        Cancelled,
        ExitWithError,
        ExitBecauseProfileUpdateFound
    }

    public enum WorkflowStep
    {
        Start,
        RunningApps,
        Task,
        ServiceConfig,
        OfflineActivation,
        TrialExpired,
        Progress,
        Final,
        Error
    }

    public enum SetupMode
    {
        Interactive,
        Silent,
        VerySilent
    }

    public enum SetupType
    {
        Gui
    }

    public enum PdfArchitectOfferOptions
    {
        Default,
        Required,
        None
    }

    public enum PdfArchitectSecondChance
    {
        NotShown,
        Accepted,
        Declined
    }
}
