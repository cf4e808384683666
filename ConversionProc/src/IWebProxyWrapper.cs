using System;

namespace taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing
{
    /// <summary>
    ///     Interface of the WebProxy.
    /// </summary>
    public interface IWebProxyWrapper
    {
        Uri DefaultAddress { get; }
    }
}
