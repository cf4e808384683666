/*
 * Two constant string keys, one per banner slot, so callers share the same slot names.
 */
namespace taldario.PDFCreator.Setup.GUI.Banners
{
    public static class BannerSlots
    {
        public const string ProgressSlot = "setup_progress";
        public const string FinalSlot = "setup_final";
    }
}
