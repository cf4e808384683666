/*
 * Holds the waiting text for the progress view.
 */
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class ProgressViewTranslation : ITranslatable
    {
        public string PleaseWait { get; private set; } = "Please wait...";
    }
}
