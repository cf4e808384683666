// Plain stand-in for the taldario.Banners ad library (not served): it loads no banner.
using System;

namespace taldario.Banners.Helper
{
    /// <summary>
    /// Holds the handle of the window that banners are shown in.
    /// </summary>
    public interface IWindowHandleProvider
    {
        IntPtr WindowHandle { get; set; }
    }
}
