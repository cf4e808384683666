namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public enum CloseButtonAction
    {
        Hidden,
        Close,
        CloseWithWarning
    }
}
