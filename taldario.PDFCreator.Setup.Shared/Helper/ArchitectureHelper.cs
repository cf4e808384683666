using System.Runtime.InteropServices;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class ArchitectureHelper : IArchitectureHelper
    {
        public Architecture GetArchitecture() => RuntimeInformation.OSArchitecture;
    }
}
