namespace taldario.PDFCreator.Setup.Shared
{
    public enum ExitReason
    {
        Success = 0,
        /// <summary>
        /// Same value as Success: what a passing launch condition returns.
        /// </summary>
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
}
