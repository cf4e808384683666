/*
 * Holds the texts for checking the service logon account: one message per known failure and a
 * format for any other Win32 error code.
 */
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class ServiceConfigViewTranslation : ITranslatable
    {
        public string PleaseSelectUser { get; private set; } = "Please select a user or use the system account.";
        public string LogonFailedMessage { get; private set; } = "The logon failed. Please check the user name and password.";
        public string NoServiceUserErrorMessage { get; private set; } = "The user does not have the right to log on as a service.";
        private string UnknownErrorFormat { get; set; } = "The logon check failed with error {0}.";

        /// <summary>
        /// For example, error 5 gives "The logon check failed with error 5."
        /// </summary>
        public string UnknownError(int win32Error) => string.Format(UnknownErrorFormat, win32Error);
    }

    /// <summary>
    /// This class and the next add no members. Each only gives a separate type with the same texts.
    /// </summary>
    public class ServiceConfigViewTranslationServer : ServiceConfigViewTranslation
    {
    }

    public class ServiceConfigViewTranslationTerminalServer : ServiceConfigViewTranslation
    {
    }
}
