/*
 * Holds the start view's texts: the question about offline activation after a failed key check,
 * and the error for a folder the setup cannot write to.
 */
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class StartViewTranslation : ITranslatable
    {
        public string ActivateOffline { get; private set; } = "Would you like to activate the license offline?";
        private string CannotWriteToFormat { get; set; } = "The setup cannot write to {0}.";

        public string CannotWriteTo(string directory) => string.Format(CannotWriteToFormat, directory);
    }
}
