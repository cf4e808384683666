using NLog;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public static class LoggerExtensions
    {
        public static void Log(this Logger logger, string message) => logger.Info(message);
    }
}
