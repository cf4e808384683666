using System.Runtime.InteropServices;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IArchitectureHelper
    {
        Architecture GetArchitecture();
    }
}
