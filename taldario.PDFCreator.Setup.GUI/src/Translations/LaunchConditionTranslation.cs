/*
 * Holds the texts for checks that can stop the setup: a newer installed version, multi-session and
 * remote desktop machines that need other editions, incompatible installed programs, and
 * unsupported processor architectures.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class LaunchConditionTranslation : ITranslatable
    {
        public string HigherVersionInstalled { get; private set; } = "A newer version of PDFCreator is already installed.";
        public string ProfessionalOrTerminalServerRequiredForMultiSession { get; private set; } =
            "PDFCreator Professional or PDFCreator Terminal Server is required for a Windows Enterprise multi-session environment.";
        public string LikeToLearnTheseEditions { get; private set; } = "Would you like to learn more about these editions?";
        public string TerminalServerIsRequired { get; private set; } =
            "PDFCreator Terminal Server is required for machines running remote desktop services.";
        public string LikeToLearnMoreAboutTerminalServer { get; private set; } = "Would you like to learn more about PDFCreator Terminal Server?";
        private string IncompatibleProgramsFormat { get; set; } =
            "PDFCreator {0} cannot be installed while these programs are installed. Please uninstall them first:\n{1}";
        private string ArchitectureNotSupportedFormat { get; set; } = "The architecture {0} is not supported.";

        /// <summary>
        /// Fills {0} with the edition name and {1} with the program names, one per line. An empty
        /// list leaves nothing after the final line break.
        /// </summary>
        public string IncompatibleProgramInstalled(string editionName, IEnumerable<string> programNames)
            => string.Format(IncompatibleProgramsFormat, editionName, string.Join("\n", programNames));

        /// <summary>
        /// The Architecture enum value is formatted by its name. For example, Arm64 gives "The
        /// architecture Arm64 is not supported."
        /// </summary>
        public string FormatArchitectureNotSupported(Architecture architecture)
            => string.Format(ArchitectureNotSupportedFormat, architecture);
    }
}
