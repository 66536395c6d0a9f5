using Belrador.Common.Modules.Process;
using System;
using System.Threading;

namespace Belrador.Common.Modules.Timers
{
    /// <summary>
    /// The step and timer machinery. A step runs through DoWork: Start, then OnTickBeginning and
    /// Tick once every interval until the step ends, then Finish. The step ends when it calls
    /// StopTimer (success), when it is skipped or continued (success), when the Stop command
    /// flags it, when it is errored or when it times out (failure). The Core instead calls
    /// StartTimer and ticks in the background until StopTimer or Dispose. Neither mode needs the
    /// WPF dispatcher, so DoWork may block any thread, the UI thread included.
    /// </summary>
    public abstract class TimerBase : IDisposable
    {
        #region Private Fields

        private readonly IProcessStatusPublisher _ProcessStatusPublisher;

        private IProcessStatusPublisher _IsContinueEnabledPublisher;

        /// <summary>
        /// Held while a tick runs, so background ticks never overlap.
        /// </summary>
        private readonly object _TickLock = new object();

        /// <summary>
        /// DoWork waits on this between ticks; the flags that end a step pulse it.
        /// </summary>
        private readonly object _WaitLock = new object();

        private bool _IsWakeUpRequested;

        private long _StartTimeTicks = DateTime.UtcNow.Ticks;

        private System.Threading.Timer _Timer;

        private volatile bool _IsTimerStopped;

        private volatile bool _IsStopped;

        private volatile bool _IsSkipped;

        private volatile bool _IsContinued;

        private volatile bool _IsErrored;

        private bool _IsTimedOut;

        private bool _Disposed;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Status, error and elapsed time go through the publisher given here. The interval is in
        /// milliseconds.
        /// </summary>
        protected TimerBase(IProcessStatusPublisher processStatusPublisher, int interval)
        {
            _ProcessStatusPublisher = processStatusPublisher;
            Interval = interval;
            IsTimeOutEnabled = true;
            TimeOutMinutes = 60;
        }

        #endregion Constructors

        #region Public Properties

        public string Description { get; protected set; }

        /// <summary>
        /// Time since Start, or since the last ResetTimerStartTime.
        /// </summary>
        public TimeSpan Elapsed
        {
            get { return TimeSpan.FromTicks(DateTime.UtcNow.Ticks - Interlocked.Read(ref _StartTimeTicks)); }
        }

        public string GroupId { get; protected set; }

        /// <summary>
        /// Milliseconds between ticks.
        /// </summary>
        public int Interval { get; }

        /// <summary>
        /// Set when an error ends the step; DoWork then returns false.
        /// </summary>
        public bool IsErrored
        {
            get { return _IsErrored; }
            protected set { _IsErrored = value; if (value) WakeUp(); }
        }

        /// <summary>
        /// Set by the Continue command; the step ends successfully at its next check.
        /// </summary>
        public bool IsContinued
        {
            get { return _IsContinued; }
            internal set { _IsContinued = value; if (value) WakeUp(); }
        }

        /// <summary>
        /// Set by the Skip command; the step runs Skip and ends successfully at its next check.
        /// </summary>
        public bool IsSkipped
        {
            get { return _IsSkipped; }
            internal set { _IsSkipped = value; if (value) WakeUp(); }
        }

        /// <summary>
        /// Set only by the Stop command: the step ends with failure, and the process refuses its
        /// later steps. StopTimer does not set it.
        /// </summary>
        public bool IsStopped
        {
            get { return _IsStopped; }
            internal set { _IsStopped = value; if (value) WakeUp(); }
        }

        /// <summary>
        /// While enabled, a step that runs TimeOutMinutes or longer ends with a time-out error.
        /// </summary>
        public bool IsTimeOutEnabled { get; set; }

        public double TimeOutMinutes { get; set; }

        public string UniqueId { get; protected set; }

        #endregion Public Properties

        #region Public Methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Runs the step on the calling thread and returns once it has ended: true when it ended
        /// by StopTimer, skip or continue, false when it was stopped, errored, timed out or could
        /// not start. Finish runs whatever ended the step.
        /// </summary>
        internal bool DoWork()
        {
            _IsTimerStopped = false;
            _IsTimedOut = false;
            ResetTimerStartTime();

            bool isStarted = Run(Start);
            if (isStarted)
            {
                while (!GetIsEnded())
                {
                    WaitForNextTick();
                    if (GetIsEnded()) break;
                    RunTick();
                }
            }

            bool isFinished = Run(Finish);
            return isStarted && isFinished;
        }

        /// <summary>
        /// Keeps the topmost parent's publisher for a step run in a sub process; no step publishes
        /// continue-enabled, so nothing reads it yet.
        /// </summary>
        internal void InjectIsContinueEnabledPublisher(IProcessStatusPublisher publisher)
        {
            _IsContinueEnabledPublisher = publisher;
        }

        #endregion Internal Methods

        #region Protected Methods

        protected void ClearError()
        {
            IsErrored = false;
            _ProcessStatusPublisher?.ClearError();
        }

        protected void ClearStatus()
        {
            _ProcessStatusPublisher?.ClearStatus();
        }

        /// <summary>
        /// Restarts the Elapsed clock; the time-out counts from here too.
        /// </summary>
        protected void ResetTimerStartTime()
        {
            Interlocked.Exchange(ref _StartTimeTicks, DateTime.UtcNow.Ticks);
        }

        protected void SetElapsed(TimeSpan value)
        {
            _ProcessStatusPublisher?.SetElapsed(value);
        }

        /// <summary>
        /// Publishes the error text. It does not mark the step errored; returns false, "not OK".
        /// </summary>
        protected bool SetError(string value)
        {
            _ProcessStatusPublisher?.SetError(value);
            return false;
        }

        protected void SetStatus(string value)
        {
            _ProcessStatusPublisher?.SetStatus(value);
        }

        /// <summary>
        /// Runs Start, then ticks every interval on a background thread until StopTimer or
        /// Dispose, and returns at once. The first tick comes one interval after the call.
        /// </summary>
        protected void StartTimer()
        {
            _IsTimerStopped = false;
            ResetTimerStartTime();
            if (!Run(Start)) return;

            _Timer?.Dispose();
            _Timer = new System.Threading.Timer(OnTimerElapsed, null, Interval, Interval);
        }

        /// <summary>
        /// The step's own "I am done": it ends successfully after the current tick. In StartTimer
        /// mode the background ticking stops.
        /// </summary>
        protected void StopTimer()
        {
            _IsTimerStopped = true;
            _Timer?.Dispose();
            _Timer = null;
            WakeUp();
        }

        #endregion Protected Methods

        #region Protected Virtual Methods

        protected abstract void Tick();

        /// <summary>
        /// Runs once when the step ends, whatever ended it. The result is the step's: false when
        /// it was stopped, errored or timed out.
        /// </summary>
        protected virtual bool Finish()
        {
            return !IsStopped && !IsErrored && !_IsTimedOut;
        }

        /// <summary>
        /// Called with any exception thrown by Start, OnTickBeginning, Tick or Finish, and with a
        /// TimeoutException when the step times out. The default publishes the message and marks
        /// the step errored.
        /// </summary>
        protected virtual void OnErrorThrown(Exception ex)
        {
            IsErrored = true;
            SetError(ex.Message);
        }

        protected virtual void OnTickBeginning()
        {
        }

        /// <summary>
        /// Runs when the skip is seen. Returning false refuses the skip and the step goes on.
        /// </summary>
        protected virtual bool Skip()
        {
            return true;
        }

        /// <summary>
        /// Runs once before the first tick. Returning false ends the step with failure.
        /// </summary>
        protected virtual bool Start()
        {
            return true;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed) return;

            if (disposing)
            {
                _Timer?.Dispose();
                _Timer = null;
            }

            _IsTimerStopped = true;
            WakeUp();
            _Disposed = true;
        }

        #endregion Protected Virtual Methods

        #region Private Methods

        /// <summary>
        /// Checked before and after every tick, in this order: stop, error, skip, continue,
        /// StopTimer, time-out.
        /// </summary>
        private bool GetIsEnded()
        {
            if (IsStopped || IsErrored) return true;

            if (IsSkipped)
            {
                if (Run(Skip)) return true;
                IsSkipped = false;
            }

            if (IsContinued || _IsTimerStopped) return true;

            if (IsTimeOutEnabled && Elapsed.TotalMinutes >= TimeOutMinutes)
            {
                _IsTimedOut = true;
                OnErrorThrown(new TimeoutException(string.Format("Step timed out after {0} minutes", TimeOutMinutes)));
                return true;
            }

            return false;
        }

        private void OnTimerElapsed(object state)
        {
            if (_IsTimerStopped) return;
            if (!Monitor.TryEnter(_TickLock)) return;
            try
            {
                RunTick();
            }
            finally
            {
                Monitor.Exit(_TickLock);
            }
        }

        private bool Run(Func<bool> function)
        {
            try
            {
                return function();
            }
            catch (Exception ex)
            {
                OnErrorThrown(ex);
                return false;
            }
        }

        private void RunTick()
        {
            try
            {
                OnTickBeginning();
                Tick();
            }
            catch (Exception ex)
            {
                OnErrorThrown(ex);
            }
        }

        private void WaitForNextTick()
        {
            lock (_WaitLock)
            {
                if (!_IsWakeUpRequested) Monitor.Wait(_WaitLock, Interval);
                _IsWakeUpRequested = false;
            }
        }

        private void WakeUp()
        {
            lock (_WaitLock)
            {
                _IsWakeUpRequested = true;
                Monitor.PulseAll(_WaitLock);
            }
        }

        #endregion Private Methods
    }
}
