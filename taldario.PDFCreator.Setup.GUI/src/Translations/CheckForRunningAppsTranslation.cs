/*
 * Holds the text that asks the user to close running programs. The program names are joined one
 * per line into the format.
 */
using System.Collections.Generic;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class CheckForRunningAppsTranslation : ITranslatable
    {
        private string PleaseCloseProgramsFormat { get; set; } = "Please close these programs to continue:\n{0}";

        public string PleaseClosePrograms(IEnumerable<string> programNames)
            => string.Format(PleaseCloseProgramsFormat, string.Join("\n", programNames));
    }
}
