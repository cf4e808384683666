/*
 * Tests a logon with a full user name and password; CanLogon returns only a boolean, so the Win32
 * error code is read through a separate call.
 */
namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IServiceLogonCheckHelper
    {
        bool CanLogon(string fullUserName, string password);

        int GetLastWin32Error();
    }
}
