/*
 * Builds an IBannerManager for a language string passed in on each call.
 */
using taldario.Banners;

namespace taldario.PDFCreator.Setup.GUI.Banners
{
    public interface IBannerManagerFactory
    {
        IBannerManager BuildBannerManager(string language);
    }
}
