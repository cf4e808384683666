/*
 * Sends one mail built from recipient, subject and body strings, with no return value.
 */
namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IEmailHelper
    {
        void SendMail(string recipient, string subject, string body);
    }
}
