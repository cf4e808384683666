using System;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IPDFCreatorStandbyHelper
    {
        /// <summary>
        /// Shuts a running standby instance down in the background.
        /// </summary>
        void ShutdownAsync();

        /// <summary>
        /// Shuts a running standby instance down and waits for it at most the timeout.
        /// </summary>
        void Shutdown(TimeSpan timeout);
    }
}
