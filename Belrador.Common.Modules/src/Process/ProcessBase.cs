/*
 * Base for a process driven by Start, Stop, Skip and Continue commands, which runs its work as a
 * series of timed steps and reports its state through event-aggregator publishers keyed by Name
 * and ProcessGroup. The Start command calls the derived PerformProcess. Starting marks the process
 * busy and stamps a start time, and completion clears both and raises Completed. Inside
 * PerformProcess, steps go through PerformWork, which keeps the current step so the Stop, Skip and
 * Continue handlers can flag it, and StartSubProcess nests another process that receives the same
 * flags. While this process is idle, a group-wide busy view model switches its Start command on
 * and off.
 */
using Belrador.Common.Modules.Timers;
using Belrador.MVVM.Commands;
using Belrador.MVVM.Models.Base;
using Belrador.Common.Modules.ApplicationStatus.Publishers;
using Belrador.Common.Modules.ApplicationStatus.ViewModels;
using Belrador.Common.Modules.Process.Commands;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Common.Modules.StepStatus.Models;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;


namespace Belrador.Common.Modules.Process
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this class's members rather than into them.
    /// </summary>
    [DebuggerStepThrough]
    public abstract class ProcessBase : EventAggregatorBindableBase, IProcessStatus, IProcessCommands
    {
        #region Private Fields

        /// <summary>
        /// Watches busy state for the whole ProcessGroup rather than for this process alone; see
        /// GroupIsBusyViewModel_PropertyChanged.
        /// </summary>
        private IsBusyViewModel _GroupIsBusyViewModel;

        private IsBusyPublisher _IsBusyPub;

        /// <summary>
        /// Its IsContinueEnabled value switches the Continue command on and off.
        /// </summary>
        private IsContinueEnabledViewModel _IsContinueEnabledViewModel;

        private ProcessCommands _ProcessCommands;

        private ProcessStartTimePublisher _ProcessStartTimePub;

        /// <summary>
        /// Topmost process of a nesting chain, set by StartSubProcess on the process that runs this
        /// one, and null when this process runs on its own. When it is set, its status publisher is
        /// injected into every step this process runs.
        /// </summary>
        private ProcessBase _ParentProcess;

        private ProcessBase _SubProcess;

        // Sub process is the sub process being performed within this process at any given time.

        private TimerBase _Step;

        // Step is responsible for managing the state conditions of a step,
        // and is being acted upon by the Process Commands.  If a Sub Process is executing
        // and it's Parent Process is stopped, the Parent Process Commands will
        // stop the sub process because it is in a higher scope.

        #endregion Private Fields

        #region Protected Properties

        protected IProcessStatusPublisher ProcessStatusPublisher { get; private set; }

        #endregion Protected Properties

        #region Public Constructors

        public ProcessBase(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            // Name becomes the runtime type name, and ProcessGroup the text before the first comma
            // of the assembly's full name, which is its simple name.
            var myType = this.GetType();
            Name = myType.Name;
            String[] assemblyNameParts = myType.Assembly.FullName.Split(',');
            ProcessGroup = assemblyNameParts[0];
            ProcessStatusPublisher = new ProcessStatusPublisher(EventAggregator, Name, ProcessGroup);
            // Initialize must come last, after Name, ProcessGroup and the status publisher are
            // set, because the publishers and view models it creates are keyed by them.
            Initialize();
        }

        public ProcessBase(IEventAggregator eventAggregator, String name, String processGroup)
            : base(eventAggregator)
        {
            Name = name;
            ProcessGroup = processGroup;
            ProcessStatusPublisher = new ProcessStatusPublisher(EventAggregator, Name, ProcessGroup);
            Initialize();
        }

        /// <summary>
        /// Uses the given status publisher instead of creating one.
        /// </summary>
        public ProcessBase(IEventAggregator eventAggregator, String name, String processGroup, IProcessStatusPublisher processStatusPublisher)
            : base(eventAggregator)
        {
            Name = name;
            ProcessGroup = processGroup;
            ProcessStatusPublisher = processStatusPublisher;
            Initialize();
        }

        #endregion Public Constructors

        #region Public Events

        public event EventHandler Completed;
        /// <summary>
        /// Forwards handlers to the command set. Subscriptions made while it is null are dropped,
        /// but Initialize creates it during construction.
        /// </summary>
        public event EventHandler StopCommandExecuting
        {
            add
            {
                if (_ProcessCommands != null) _ProcessCommands.StopCommandExecuting += value;
            }
            remove
            {
                if (_ProcessCommands != null) _ProcessCommands.StopCommandExecuting -= value;
            }
        }
        #endregion Public Events

        #region Public Properties

        public BelradorCommand ContinueCommand
        {
            get { return _ProcessCommands.ContinueCommand; }
        }

        public TimeSpan Elapsed
        {
            get { return ProcessStatusPublisher.Elapsed; }
        }

        public string Error
        {
            get { return ProcessStatusPublisher.Error; }
        }

        public bool IsBusy
        {
            // Current value of this process's own busy publisher, set on Start and by
            // StartSubProcess and cleared on completion.
            get { return _IsBusyPub.Value; }
        }

        public bool IsStopped
        {
            // False before the first step and after CleanUp clears the step; otherwise it reflects
            // the Stop flag of the step run most recently.
            get { if (_Step == null) return false; else return _Step.IsStopped; }
        }

        public String Name
        {
            get;
        }

        public String ProcessGroup
        {
            get;
        }

        public BelradorCommand SkipCommand
        {
            get { return _ProcessCommands.SkipCommand; }
        }

        public BelradorCommand StartCommand
        {
            get { return _ProcessCommands.StartCommand; }
        }

        public string Status
        {
            get { return ProcessStatusPublisher.Status; }
        }

        public BelradorCommand StopCommand
        {
            get { return _ProcessCommands.StopCommand; }
        }
        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Disable and Enable touch only the Start command, unlike the virtual *AllCommands
        /// methods, which a derived class can extend.
        /// </summary>
        public void Disable()
        {
            _ProcessCommands.StartCommand.Disable();
        }

        public virtual void DisableAllCommands()
        {
            _ProcessCommands.DisableAllCommands();
        }

        public void Enable()
        {
            _ProcessCommands.StartCommand.Enable();
        }

        public virtual void EnableAllCommands()
        {
            _ProcessCommands.EnableAllCommands();
        }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(Name)) return Name;

            return base.ToString();
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// A null list is ignored. Items are published with this process's Name and ProcessGroup
        /// and the target column, which defaults to 0.
        /// </summary>
        protected virtual void PublishStepItems(IEnumerable<StepItem> stepItems, int columnIndex = 0)
        {
            if (stepItems == null) return;
            EventAggregator?.GetEvent<StepItemsAddedEvent>().Publish(new StepItemsAddedEventArgs(stepItems, columnIndex, Name, ProcessGroup));
        }

        #endregion Protected Methods

        #region Internal Methods

        internal void SetProcessStartTime(DateTime? value)
        {
            _ProcessStartTimePub.SetValue(value);
        }

        #endregion Internal Methods

        #region Protected Abstract Methods

        protected abstract bool PerformProcess(object arg);

        #endregion Protected Abstract Methods

        #region Protected Virtual Methods

        /// <summary>
        /// Clearing the step resets IsStopped to false, which lets PerformWork run steps again on
        /// the next start.
        /// </summary>
        protected virtual void CleanUp()
        {
            _Step = null;
        }

        #endregion Protected Virtual Methods

        #region Protected Methods

        protected void ClearAll()
        {
            ProcessStatusPublisher.ClearAll();
        }

        /// <summary>
        /// Once the current step has been stopped, each later call returns false without running
        /// the new step, so a stopped process falls through the rest of its steps until CleanUp.
        /// </summary>
        protected virtual bool PerformWork(TimerBase step)
        {
            if (_Step != null && _Step.IsStopped) return false;

            _Step = step;
            // In a nested process, the step is given the topmost parent's status publisher as its
            // continue-enabled publisher.
            if (_ParentProcess != null)
            {
                _Step.InjectIsContinueEnabledPublisher(_ParentProcess.ProcessStatusPublisher);
            }
            return _Step.DoWork();
        }

        /// <summary>
        /// Runs the step even after a stop. Because it replaces the current step, IsStopped then
        /// reflects this step.
        /// </summary>
        protected virtual bool PerformWorkIgnoreIsStopped(TimerBase step)
        {
            _Step = step;
            if (_ParentProcess != null)
            {
                _Step.InjectIsContinueEnabledPublisher(_ParentProcess.ProcessStatusPublisher);
            }
            return _Step.DoWork();
        }

        /// <summary>
        /// The callback runs after DoWork whatever its result, but not when the call is refused
        /// because of a stop, nor when DoWork throws.
        /// </summary>
        protected Boolean PerformWork(TimerBase step, System.Action onCallBack)
        {
            if (_Step != null && _Step.IsStopped)
                return false;

            _Step = step;
            if (_ParentProcess != null)
            {
                _Step.InjectIsContinueEnabledPublisher(_ParentProcess.ProcessStatusPublisher);
            }
            bool ret = _Step.DoWork();
            onCallBack.Invoke();
            return ret;
        }

        /// <summary>
        /// The callback receives the step itself, typed as object.
        /// </summary>
        protected bool PerformWork(TimerBase step, System.Action<object> onCallBack)
        {
            if (_Step != null && _Step.IsStopped)
                return false;

            _Step = step;
            if (_ParentProcess != null)
            {
                _Step.InjectIsContinueEnabledPublisher(_ParentProcess.ProcessStatusPublisher);
            }
            bool ret = _Step.DoWork();
            onCallBack.Invoke(step);
            return ret;
        }

        /// <summary>
        /// Passes obj unchanged to the callback once the step has run.
        /// </summary>
        protected bool PerformWork<T>(TimerBase step, T obj, System.Action<T> onCallBack)
        {
            if (_Step != null && _Step.IsStopped)
                return false;

            _Step = step;
            if (_ParentProcess != null)
            {
                _Step.InjectIsContinueEnabledPublisher(_ParentProcess.ProcessStatusPublisher);
            }
            bool ret = _Step.DoWork();
            onCallBack.Invoke(obj);
            return ret;
        }

        protected void SetElapsed(TimeSpan value)
        {
            ProcessStatusPublisher.SetElapsed(value);
        }

        protected void SetError(string value)
        {
            ProcessStatusPublisher.SetError(value);
        }

        /// <summary>
        /// Lets a derived class set the condition for when Start may execute.
        /// </summary>
        protected void SetStartCanExecuteFunction(Func<bool> startCanExecuteFunction)
        {
            if (_ProcessCommands != null) _ProcessCommands.SetStartCanExecuteFunction(startCanExecuteFunction);
        }

        protected void SetStatus(string value)
        {
            ProcessStatusPublisher.SetStatus(value);
        }

        /// <summary>
        /// Runs the given process as a sub process of this one. The sub process is linked to the
        /// topmost parent process so that its steps use that parent's publisher.
        /// </summary>
        protected bool StartSubProcess(ProcessBase process, object args)
        {
            bool ret = false;

            // The sub process is held in a field while it runs, so Stop, Skip and Continue on this
            // process reach it.
            _SubProcess = process ?? throw new ArgumentNullException("process", "process cannot be null");

            // Keeps every level pointing at the top: if A runs B and B runs C, both B and C get A
            // as their parent.
            if (_ParentProcess == null)
                _SubProcess.SetParentProcess(this);
            else
                _SubProcess.SetParentProcess(_ParentProcess);

            // PerformProcess is called directly rather than through the sub process's Start
            // command, so busy state and start time are set here by hand.
            _SubProcess.SetProcessStartTime(DateTime.Now);
            _SubProcess.SetIsBusy(true);

            // If PerformProcess throws, the sub process is still freed and cleared before the
            // exception goes on to the caller.
            try
            {
                ret = _SubProcess.PerformProcess(args);
            }
            finally
            {
                _SubProcess.SetIsBusy(false);
                _SubProcess.SetProcessStartTime(null);

                // The sub process is only released here, not disposed.
                _SubProcess = null;
            }
            return ret;
        }

        #endregion Protected Methods

        #region Internal Methods

        /// <summary>
        /// Internal so that a parent process can mark a sub process busy.
        /// </summary>
        internal void SetIsBusy(Boolean value)
        {
            _IsBusyPub?.SetValue(value);
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Runs on any property change of the group view model. While this process is busy, its
        /// Start state is left alone.
        /// </summary>
        private void GroupIsBusyViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsBusy) return;

            if (_GroupIsBusyViewModel.IsBusy)
                Disable();
            else if (!_GroupIsBusyViewModel.IsBusy)
                Enable();
        }

        private void Initialize()
        {
            // Publishers are created first because the command event handlers use them.
            InitializePublishers();
            InitializeGroupIsBusyViewModel();
            InitializeIsContinueEnabledViewModel();
            InitializeProcessCommands();
        }

        private void InitializeGroupIsBusyViewModel()
        {
            _GroupIsBusyViewModel = new IsBusyViewModel(EventAggregator, "Any", false, ProcessGroup, true);
            SubscribeToGroupIsBusyViewModelPropertyChanged();
        }

        private void InitializeIsContinueEnabledViewModel()
        {
            _IsContinueEnabledViewModel = new IsContinueEnabledViewModel(EventAggregator, Name, true, ProcessGroup, true);
            SubscribeToIsContinueEnabledPropertyChanged();
        }

        private void InitializeProcessCommands()
        {
            // Start runs PerformProcess through this command set, which raises the events
            // subscribed below.
            _ProcessCommands = new ProcessCommands(PerformProcess);
            SubscribeToProcessCommands();
        }

        private void InitializePublishers()
        {
            _IsBusyPub = new IsBusyPublisher(EventAggregator, Name, ProcessGroup);
            _ProcessStartTimePub = new ProcessStartTimePublisher(EventAggregator, Name, ProcessGroup);
        }

        private void IsContinueEnabledViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_IsContinueEnabledViewModel.IsContinueEnabled)
                _ProcessCommands.EnableContinue();
            else
                _ProcessCommands.DisableContinue();
        }

        private void ProcessCommand_Completed(object sender, EventArgs e)
        {
            // Completed is raised before busy is cleared, so its handlers still see IsBusy as
            // true.
            Completed?.Invoke(this, e);
            SetIsBusy(false);
            _ProcessStartTimePub.ClearValue();
        }

        private void ProcessCommand_SkipCommandExecuting(object sender, object e)
        {
            SkipStep();
        }
        private void _ProcessCommands_ContinueCommandExecuted(object sender, object e)
        {
            ContinueStep();
        }

        private void ProcessCommand_StartCommandExecuting(object sender, EventArgs e)
        {
            _ProcessStartTimePub.SetValue(DateTime.Now);
            SetIsBusy(true);
        }

        private void ProcessCommand_StopCommandExecuting(object sender, object e)
        {
            StopStep();
        }

        private void SetParentProcess(ProcessBase parentProcess)
        {
            _ParentProcess = parentProcess;
        }

        /// <summary>
        /// Skip, Continue and Stop each set a flag on the current step and then pass down to a
        /// running sub process, which does the same, so one command reaches every level of nesting.
        /// </summary>
        private void SkipStep()
        {
            if (_Step != null) _Step.IsSkipped = true;
            if (_SubProcess != null) _SubProcess.SkipStep();
        }
        private void ContinueStep()
        {
            if (_Step != null) _Step.IsContinued = true;
            if (_SubProcess != null) _SubProcess.ContinueStep();
        }

        private void StopStep()
        {
            // The hook runs before the step is flagged, so an override sees the step still
            // running.
            OnProcessStoppedByCommand();
            if (_Step != null) _Step.IsStopped = true;
            if (_SubProcess != null) _SubProcess.StopStep();
        }
        /// <summary>
        /// Empty hook for derived classes to react to a Stop command.
        /// </summary>
        protected virtual void OnProcessStoppedByCommand()
        {

        }

        private void SubscribeToGroupIsBusyViewModelPropertyChanged()
        {
            if (_GroupIsBusyViewModel == null) return;

            _GroupIsBusyViewModel.PropertyChanged += GroupIsBusyViewModel_PropertyChanged;
        }

        private void SubscribeToIsContinueEnabledPropertyChanged()
        {
            if (_IsContinueEnabledViewModel == null) return;

            _IsContinueEnabledViewModel.PropertyChanged += IsContinueEnabledViewModel_PropertyChanged;
        }

        private void SubscribeToProcessCommands()
        {
            if (_ProcessCommands == null) return;

            _ProcessCommands.StopCommandExecuting += ProcessCommand_StopCommandExecuting;
            _ProcessCommands.SkipCommandExecuting += ProcessCommand_SkipCommandExecuting;
            _ProcessCommands.StartCommandExecuting += ProcessCommand_StartCommandExecuting;
            _ProcessCommands.ContinueCommandExecuted += _ProcessCommands_ContinueCommandExecuted;
            _ProcessCommands.Completed += ProcessCommand_Completed;
        }

        private void UnsubscribeFromGroupIsBusyViewModelPropertyChanged()
        {
            if (_GroupIsBusyViewModel == null) return;

            _GroupIsBusyViewModel.PropertyChanged -= GroupIsBusyViewModel_PropertyChanged;
        }

        private void UnsubscribeFromProcessCommands()
        {
            if (_ProcessCommands == null) return;

            _ProcessCommands.StopCommandExecuting -= ProcessCommand_StopCommandExecuting;
            _ProcessCommands.SkipCommandExecuting -= ProcessCommand_SkipCommandExecuting;
            _ProcessCommands.StartCommandExecuting -= ProcessCommand_StartCommandExecuting;
            _ProcessCommands.Completed -= ProcessCommand_Completed;
        }

        #endregion Private Methods

        #region IDisposable Support

        /// <summary>
        /// The finalizer path only marks the object disposed. Publishers, view models and commands
        /// are released only through Dispose().
        /// </summary>
        ~ProcessBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool _Disposed;

        private void Dispose(bool disposing)
        {
            // After the first call, repeated calls do nothing.
            if (_Disposed) return;

            if (disposing)
            {
                _IsBusyPub?.Dispose();
                UnsubscribeFromGroupIsBusyViewModelPropertyChanged();
                _GroupIsBusyViewModel?.Dispose();
                if (_IsContinueEnabledViewModel != null) _IsContinueEnabledViewModel.PropertyChanged -= IsContinueEnabledViewModel_PropertyChanged;
                _IsContinueEnabledViewModel?.Dispose();

                UnsubscribeFromProcessCommands();
                _ProcessCommands?.Dispose();
                
                _ProcessStartTimePub?.Dispose();
                // Also disposes the current step and any running sub process.
                _Step?.Dispose();
                _SubProcess?.Dispose();
            }

            _Disposed = true;
        }

        #endregion IDisposable Support
    }
}
