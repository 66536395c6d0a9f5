using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Belrador.MVVM.Commands
{
    /// <summary>
    /// ICommand over an action. It can be executable only while a predicate allows it, and
    /// Disable() turns it off whatever the predicate says. A command built with
    /// runOnCallerThread false runs its action on a thread-pool task, so a long job leaves the
    /// UI (and a Stop command) responsive.
    /// </summary>
    public class BelradorCommand : ICommand, IDisposable
    {
        #region Fields

        private readonly bool _RunOnCallerThread;
        private readonly SynchronizationContext _SynchronizationContext;
        private Func<object, bool> _CanExecute;
        private Action<object> _Execute;
        private bool _IsEnabled = true;

        #endregion

        #region Constructors

        public BelradorCommand(Action<object> execute) : this(execute, null, true)
        {
        }

        public BelradorCommand(Action<object> execute, Func<object, bool> canExecute) : this(execute, canExecute, true)
        {
        }

        /// <summary>
        /// runOnCallerThread true runs the action inside Execute (needed for dialogs); false runs
        /// it on a thread-pool task and returns at once.
        /// </summary>
        public BelradorCommand(Action<object> execute, bool runOnCallerThread) : this(execute, null, runOnCallerThread)
        {
        }

        private BelradorCommand(Action<object> execute, Func<object, bool> canExecute, bool runOnCallerThread)
        {
            _Execute = execute;
            _CanExecute = canExecute;
            _RunOnCallerThread = runOnCallerThread;
            // CanExecuteChanged is raised on the thread that built the command (the UI thread
            // for views) when it has a synchronization context.
            _SynchronizationContext = SynchronizationContext.Current;
        }

        #endregion

        #region Events

        public event EventHandler CanExecuteChanged;

        #endregion

        #region Methods

        /// <summary>
        /// False while disabled; otherwise what the predicate says (true without one).
        /// </summary>
        public bool CanExecute(object parameter)
        {
            if (!_IsEnabled)
                return false;

            Func<object, bool> canExecute = _CanExecute;
            return canExecute == null || canExecute(parameter);
        }

        /// <summary>
        /// Runs the action; a disposed command does nothing.
        /// </summary>
        public void Execute(object parameter)
        {
            Action<object> execute = _Execute;
            if (execute == null)
                return;

            if (_RunOnCallerThread)
                execute(parameter);
            else
                Task.Run(() => execute(parameter));
        }

        public void Enable()
        {
            _IsEnabled = true;
            RaiseCanExecuteChanged();
        }

        public void Disable()
        {
            _IsEnabled = false;
            RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Safe from any thread: when called off the thread that built the command, the event is
        /// posted to that thread's synchronization context.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler == null)
                return;

            if (_SynchronizationContext != null && SynchronizationContext.Current != _SynchronizationContext)
                _SynchronizationContext.Post(_ => handler(this, EventArgs.Empty), null);
            else
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Drops the handlers, the action and the predicate.
        /// </summary>
        public void Dispose()
        {
            CanExecuteChanged = null;
            _Execute = null;
            _CanExecute = null;
        }

        #endregion
    }
}
