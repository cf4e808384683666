// Plain stand-in for the taldario.Banners ad library (not served): it loads no banner.
using System.Threading.Tasks;

namespace taldario.Banners
{
    public interface IBannerManager
    {
        Task LoadBanners();
    }
}
