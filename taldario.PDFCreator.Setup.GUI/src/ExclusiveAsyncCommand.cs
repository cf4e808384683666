/*
 * Wraps an async command so that commands sharing one Lock object exclude each other. The Lock's
 * flag is set while any wrapped command runs, and CanExecute of every command built on the same
 * Lock then returns false. IsExecuting and its property-change notification let bindings track
 * each individual command.
 */
using taldario.Obsidian;
using System;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI
{
    public class Lock
    {
        public bool Locked { get; set; }
    }

    public class ExclusiveAsyncCommand : AsyncCommandBase
    {
        private readonly Func<object, Task> _asyncFunc;
        private readonly Predicate<object> _canExecute;

        public bool IsExecuting { get; set; }

        public ExclusiveAsyncCommand(Func<object, Task> executeMethod, Lock commandLock) : this(executeMethod, obj => true, commandLock)
        {
        }

        public ExclusiveAsyncCommand(Func<object, Task> executeMethod, Predicate<object> canExecuteMethod, Lock commandLock)
        {
            // Both delegates close over the same Lock instance, so the exclusion holds only among
            // commands given that exact object.
            _canExecute = CombineLockAndPredicate(commandLock, canExecuteMethod);
            _asyncFunc = CombineLockAndTask(commandLock, executeMethod);
        }

        private static Predicate<object> CombineLockAndPredicate(Lock commandLock, Predicate<object> predicate)
        {
            // The lock is tested before the caller's predicate, so the predicate is not invoked
            // while locked.
            return obj => !commandLock.Locked && predicate(obj);
        }

        private Func<object, Task> CombineLockAndTask(Lock commandLock, Func<object, Task> action)
        {
            return async obj =>
            {
                // The finally block clears the lock and IsExecuting even when the action throws,
                // so a failed run cannot leave sibling commands disabled.
                try
                {
                    IsExecuting = true;
                    RaisePropertyChanged(nameof(IsExecuting));
                    commandLock.Locked = true;
                    await action(obj);
                }
                finally
                {
                    commandLock.Locked = false;
                    IsExecuting = false;
                    RaisePropertyChanged(nameof(IsExecuting));
                }
            };
        }

        public override bool CanExecute(object parameter)
        {
            return _canExecute(parameter);
        }

        public override Task ExecuteAsync(object parameter)
        {
            return _asyncFunc(parameter);
        }
    }
}
