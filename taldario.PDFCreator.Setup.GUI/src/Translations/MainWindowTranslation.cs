/*
 * Holds the question asked before the user cancels the setup.
 */
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class MainWindowTranslation : ITranslatable
    {
        public string CloseAndCancel { get; private set; } = "Do you really want to cancel the setup?";
    }
}
