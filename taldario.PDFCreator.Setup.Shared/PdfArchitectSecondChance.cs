namespace taldario.PDFCreator.Setup.Shared
{
    public enum PdfArchitectSecondChance
    {
        NotShown,
        Accepted,
        Declined
    }
}
