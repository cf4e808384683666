// Plain stand-in for the taldario.Banners ad library (not served): it loads no banner.
using System;
using System.Threading.Tasks;

namespace taldario.Banners
{
    public interface IBannerManager
    {
        Task LoadBanners();
    }

    public class BannerManager : IBannerManager
    {
        public BannerManager(string language)
        {
        }

        public Task LoadBanners() => Task.CompletedTask;
    }
}

namespace taldario.Banners.Helper
{
    /// <summary>Holds the handle of the window that banners are shown in.</summary>
    public interface IWindowHandleProvider
    {
        IntPtr WindowHandle { get; set; }
    }

    public class WindowHandleProvider : IWindowHandleProvider
    {
        public IntPtr WindowHandle { get; set; }
    }
}
