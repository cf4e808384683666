using System.Threading;
using ProjectConstants;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public static class MutexNameExtension
    {
        /// <summary>
        /// Whether a running program holds the mutex.
        /// </summary>
        public static bool IsHeld(this MutexName mutexName)
        {
            if (!Mutex.TryOpenExisting(mutexName.Mutex, out var mutex))
                return false;
            mutex.Dispose();
            return true;
        }
    }
}
