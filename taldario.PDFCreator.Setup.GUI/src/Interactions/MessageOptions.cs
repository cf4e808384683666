/*
 * Button combinations a message can offer, from a single OK to three-way choices.
 */
namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public enum MessageOptions
    {
        MoreInfoCancel,
        OK,
        OKCancel,
        RetryCancel,
        YesNoCancel,
        YesNo,
        YesCancel
    }
}
