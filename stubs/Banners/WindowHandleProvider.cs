// Plain stand-in for the taldario.Banners ad library (not served): it loads no banner.
using System;

namespace taldario.Banners.Helper
{
    public class WindowHandleProvider : IWindowHandleProvider
    {
        public IntPtr WindowHandle { get; set; }
    }
}
