/*
 * Treats only ExitReason.Success as success; every other reason is a failure.
 */
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI
{
    public static class ExitReasonExtension
    {
        public static bool IsSuccess(this ExitReason exitReason)
            => exitReason == ExitReason.Success;
    }
}
