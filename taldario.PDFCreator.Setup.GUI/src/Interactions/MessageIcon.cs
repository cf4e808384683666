/*
 * Icons a message can show.
 */
namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public enum MessageIcon
    {
        Warning,
        Error,
        Question,
        Info
    }
}
