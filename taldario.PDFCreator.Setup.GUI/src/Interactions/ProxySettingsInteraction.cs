/*
 * Carries the proxy address and credentials into the proxy settings dialog. Success is false after
 * construction, so it reads as not applied until something sets it.
 */
using taldario.Obsidian.Interaction;

namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public class ProxySettingsInteraction : IInteraction
    {
        public ProxySettingsInteraction(string address, string userName, string password)
        {
            Address = address;
            Username = userName;
            Password = password;
            Success = false;
        }

        public bool Success { get; set; }

        public string Address { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
    }
}
