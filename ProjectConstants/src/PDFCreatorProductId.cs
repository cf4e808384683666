namespace ProjectConstants
{
    public enum PDFCreatorProductId
    {
        PDFCreatorFree = 1,
        PDFCreatorServer = 7,
        PDFCreatorTerminalServer = 8,
        PDFCreatorProfessional = 11,
    }
}
