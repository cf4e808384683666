// Plain stand-in for the taldario.Banners ad library (not served): it loads no banner.
using System.Threading.Tasks;

namespace taldario.Banners
{
    public class BannerManager : IBannerManager
    {
        public BannerManager(string language)
        {
        }

        public Task LoadBanners() => Task.CompletedTask;
    }
}
