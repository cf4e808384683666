namespace taldario.PDFCreator.Setup.Shared
{
    public enum ExitStatus
    {
        Success,
        Cancelled,
        ExitWithError,
        ExitBecauseProfileUpdateFound
    }
}
