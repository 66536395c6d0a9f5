/*
 * Keeps one volatile running flag that every CanExecute reads: StartExecute sets it under
 * _StartLock, and Run clears it on the process thread, after which Completed fires and all four
 * commands re-query CanExecute. Stop, Skip and Continue only raise their events, so stopping,
 * skipping or resuming the process is up to the subscribers and the process function.
 * EnableContinue and DisableContinue open and close Continue within a run.
 */
using Belrador.MVVM.Commands;
using System;
using System.Diagnostics;
using System.Threading;

namespace Belrador.Common.Modules.Process.Commands
{
    /// <summary>
    /// Start, Stop, Skip and Continue for one process. Start raises StartCommandExecuting, runs
    /// the process on a background thread and raises Completed when it returns, on that thread;
    /// the process's result is not interpreted. Stop and Skip can run only while the process
    /// runs, Continue only while it runs and a step has enabled it. Start cannot run while the
    /// process runs, while disabled, or while the start function says no; Execute then does
    /// nothing.
    /// </summary>
    public sealed class ProcessCommands : IProcessCommands, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Receives the argument passed to Start; Run ignores its bool result.
        /// </summary>
        private readonly Func<object, bool> _PerformProcess;

        /// <summary>
        /// Volatile, as is _IsRunning, so a write on one thread is seen by CanExecute checks on
        /// another.
        /// </summary>
        private volatile bool _IsContinueEnabled;

        /// <summary>
        /// Set true in StartExecute and false in Run's finally block on the process thread.
        /// </summary>
        private volatile bool _IsRunning;

        /// <summary>
        /// Null means no extra condition, so Start then depends only on the running flag.
        /// </summary>
        private Func<bool> _StartCanExecuteFunction;

        /// <summary>
        /// Makes the CanExecute check and the setting of _IsRunning in StartExecute one step.
        /// </summary>
        private readonly object _StartLock = new object();

        #endregion Private Fields

        #region Public Constructors

        public ProcessCommands(Func<object, bool> performProcess)
        {
            _PerformProcess = performProcess;
            StartCommand = new BelradorCommand(StartExecute, StartCanExecute);
            StopCommand = new BelradorCommand(StopExecute, IsRunningCanExecute);
            SkipCommand = new BelradorCommand(SkipExecute, IsRunningCanExecute);
            ContinueCommand = new BelradorCommand(ContinueExecute, ContinueCanExecute);
        }

        #endregion Public Constructors

        #region Public Events

        public event EventHandler Completed;

        public event EventHandler ContinueCommandExecuted;

        public event EventHandler SkipCommandExecuting;

        public event EventHandler StartCommandExecuting;

        public event EventHandler StopCommandExecuting;

        #endregion Public Events

        #region Public Properties

        public BelradorCommand ContinueCommand { get; }

        public BelradorCommand SkipCommand { get; }

        public BelradorCommand StartCommand { get; }

        public BelradorCommand StopCommand { get; }

        #endregion Public Properties

        #region Public Methods

        public void DisableAllCommands()
        {
            StartCommand.Disable();
            StopCommand.Disable();
            SkipCommand.Disable();
            ContinueCommand.Disable();
        }

        public void DisableContinue()
        {
            _IsContinueEnabled = false;
            ContinueCommand.RaiseCanExecuteChanged();
        }

        public void EnableAllCommands()
        {
            StartCommand.Enable();
            StopCommand.Enable();
            SkipCommand.Enable();
            ContinueCommand.Enable();
        }

        /// <summary>
        /// Continue also needs a run in progress; enabling it while idle leaves ContinueCanExecute
        /// false until a run starts and StartExecute raises CanExecuteChanged.
        /// </summary>
        public void EnableContinue()
        {
            _IsContinueEnabled = true;
            ContinueCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// An extra condition for Start; null removes it.
        /// </summary>
        public void SetStartCanExecuteFunction(Func<bool> startCanExecuteFunction)
        {
            _StartCanExecuteFunction = startCanExecuteFunction;
            StartCommand.RaiseCanExecuteChanged();
        }

        public void Dispose()
        {
            StartCommand.Dispose();
            StopCommand.Dispose();
            SkipCommand.Dispose();
            ContinueCommand.Dispose();
            // Clearing the events drops every subscriber, so a run still in progress raises
            // Completed to no one.
            Completed = null;
            ContinueCommandExecuted = null;
            SkipCommandExecuting = null;
            StartCommandExecuting = null;
            StopCommandExecuting = null;
        }

        #endregion Public Methods

        #region Private Methods

        private bool ContinueCanExecute(object arg)
        {
            return _IsRunning && _IsContinueEnabled;
        }

        private void ContinueExecute(object arg)
        {
            ContinueCommandExecuted?.Invoke(this, EventArgs.Empty);
        }

        private bool IsRunningCanExecute(object arg)
        {
            return _IsRunning;
        }

        private void RaiseCanExecuteChanged()
        {
            StartCommand.RaiseCanExecuteChanged();
            StopCommand.RaiseCanExecuteChanged();
            SkipCommand.RaiseCanExecuteChanged();
            ContinueCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// An exception from the process ends the run like a return; it is traced, not rethrown.
        /// </summary>
        private void Run(object arg)
        {
            try
            {
                _PerformProcess(arg);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
            finally
            {
                // The flag is cleared before Completed, so a Completed handler sees Start as
                // runnable again and can start a new run.
                _IsRunning = false;
                Completed?.Invoke(this, EventArgs.Empty);
                // Runs on the process thread, after the Completed handlers have returned.
                RaiseCanExecuteChanged();
            }
        }

        private bool StartCanExecute(object arg)
        {
            if (_IsRunning) return false;

            // Example: idle with no function gives true; idle with a function returning false
            // gives false.
            return _StartCanExecuteFunction?.Invoke() ?? true;
        }

        private void StartExecute(object arg)
        {
            lock (_StartLock)
            {
                // Rechecked inside the lock, so of two Start calls that both passed the view's
                // check only the first sets _IsRunning and the second returns.
                if (!StartCommand.CanExecute(arg)) return;
                _IsRunning = true;
            }

            // Raised on the caller's thread before the process thread starts, so its handlers
            // finish before the process begins.
            StartCommandExecuting?.Invoke(this, EventArgs.Empty);
            RaiseCanExecuteChanged();

            // A background thread does not keep the application alive once its foreground threads
            // end.
            var thread = new Thread(Run) { IsBackground = true, Name = "Process" };
            thread.Start(arg);
        }

        private void SkipExecute(object arg)
        {
            SkipCommandExecuting?.Invoke(this, EventArgs.Empty);
        }

        private void StopExecute(object arg)
        {
            StopCommandExecuting?.Invoke(this, EventArgs.Empty);
        }

        #endregion Private Methods
    }
}
