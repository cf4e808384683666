// Stand-in for the WixSharpHelpers library (not served): installed-program lookups from the
// uninstall entries of the Windows registry.
namespace WixSharpHelpers
{
    public interface IInnoSetupHelper
    {
        bool IsProductInstalled(string appId);
    }
}
