using taldario.Obsidian;

namespace taldario.PDFCreator.Setup.GUI
{
    /// <summary>
    /// Wrapped commands keep their own CanExecute. The shared Lock adds a veto while any of them
    /// runs.
    /// </summary>
    public static class AsyncToExclusiveExtension
    {
        /// <summary>
        /// Converts an IAsyncCommand to a ExclusiveAsyncCommand
        /// </summary>
        public static ExclusiveAsyncCommand ToExclusive(this IAsyncCommand command, Lock commandLock)
            => new ExclusiveAsyncCommand(command.ExecuteAsync, command.CanExecute, commandLock);
    }
}
