namespace taldario.PDFCreator.Setup.Shared
{
    public enum PdfArchitectOfferOptions
    {
        Default,
        Required,
        None
    }
}
