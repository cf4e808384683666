// Plain stand-ins for what the setup's host provides on Windows: the Windows Installer engine,
// the install-check senders and the directory object picker.
using System;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Interactions;

namespace SetupHost
{
    /// <summary>
    /// Stand-in for the directory object picker: offers the current account.
    /// </summary>
    public class DirectoryObjectPickerStandIn : IDirectoryObjectPicker
    {
        public PickerResult InvokePickUser() => new PickerResult { Success = true, Name = $@"{Environment.UserDomainName}\{Environment.UserName}" };
    }
}
