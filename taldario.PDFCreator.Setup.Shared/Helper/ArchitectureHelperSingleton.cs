using System.Runtime.InteropServices;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// The architectures that the setup's packages run on: x86, and x64 (which 64-bit Arm runs
    /// too).
    /// </summary>
    public class ArchitectureHelperSingleton
    {
        public static ArchitectureHelperSingleton Instance { get; } = new ArchitectureHelperSingleton();

        private ArchitectureHelperSingleton()
        {
        }

        public bool IsSupportedArchitecture(Architecture architecture)
            => architecture == Architecture.X86 || architecture == Architecture.X64 || architecture == Architecture.Arm64;
    }
}
