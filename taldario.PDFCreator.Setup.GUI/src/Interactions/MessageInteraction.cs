/*
 * Carries one message overlay request: the text, which buttons and icon to show, and the Response
 * that the view model sets when a button is pressed.
 */
using taldario.Obsidian.Interaction;

namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public class MessageInteraction : IInteraction
    {
        public MessageInteraction(string text, MessageOptions buttons, MessageIcon icon)
        {
            Text = text;
            Buttons = buttons;
            Icon = icon;
        }

        public string Text { get; set; }
        public MessageOptions Buttons { get; set; }
        public MessageIcon Icon { get; set; }
        public MessageResponse Response { get; set; }
    }
}
