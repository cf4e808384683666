/*
 * Builds a new BannerManager for the given language on each call.
 */
using taldario.Banners;

namespace taldario.PDFCreator.Setup.GUI.Banners
{
    public class BannerManagerFactory : IBannerManagerFactory
    {
        public IBannerManager BuildBannerManager(string language) => new BannerManager(language);
    }
}
