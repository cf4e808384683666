namespace taldario.PDFCreator.Setup.Shared
{
    public enum SetupMode
    {
        Interactive,
        Silent,
        VerySilent
    }
}
