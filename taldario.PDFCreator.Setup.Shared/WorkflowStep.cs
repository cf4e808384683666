namespace taldario.PDFCreator.Setup.Shared
{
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
}
