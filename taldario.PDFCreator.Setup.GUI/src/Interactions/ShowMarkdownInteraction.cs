/*
 * Passes a Markdown text to the view that displays it.
 */
using taldario.Obsidian.Interaction;

namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public class ShowMarkdownInteraction : IInteraction
    {
        public string Markdown { get; set; }
    }
}
