/*
 * Backs the backflush screen and is itself passed as the method argument that BackflushProcess
 * reads. It holds which inlet groups to flush, the position setpoint and a time-remaining string.
 * Toggling either inlet flag recomputes the expected total run time from the configured flush time
 * per position plus a fixed stream-valve move time per position. Process elapsed-time events then
 * count that total down, and busy-changed events disable the screen while busy. Start, stop and
 * skip commands come from the process command set passed in.
 */
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels;
using Belrador.Common.Modules.Process.Commands;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.MVVM.Commands;
using Ralsavel.Infrastructure.Constants;
using Ralsavel.Infrastructure.Events;
using Ralsavel.Modules.Configuration;
using Prism.Events;
using System;

namespace Ralsavel.Modules.Backflush
{
    public class BackflushViewModel : LeftNavViewToggleViewModelBase
    {
        #region Private Fields
        /// <summary>
        /// Null for instances made by the parameterless constructor; those never subscribe to
        /// PropertyChanged, so CalculateTotalTimeRemaining never runs for them.
        /// </summary>
        private readonly IConfigurationModel _Configuration;
        private E7032Positions _CurrentPosition;

        private E7032Positions _Setpoint;

        private string _TimeRemaining;
        private bool _IsBackflushFrontPositions;
        private bool _IsBackflushBackPositions;

        private bool _IsEnabled;
        #endregion Private Fields

        #region Ctor
        public BackflushViewModel()
        {
            InitializeForDesignTime();
        }

        /// <summary>
        /// At design time this returns before the commands and configuration are assigned, leaving
        /// them null.
        /// </summary>
        internal BackflushViewModel(IEventAggregator eventAggregator, IProcessCommands commands, IConfigurationModel configuration) : base(eventAggregator)
        {
            if (IsDesignTime)
            {
                return;
            }

            AbortCommand = commands.StopCommand;
            StartCommand = commands.StartCommand;
            SkipCommand = commands.SkipCommand;
            _Configuration = configuration;
            Initialize();
        }
        #endregion Ctor

        #region Public Command Properties
        public BelradorCommand AbortCommand
        {
            get;
        }

        public BelradorCommand StartCommand
        {
            get;
        }
        public BelradorCommand SkipCommand
        {
            get;
        }
        #endregion Public Command Properties

        #region Public View Properties
        /// <summary>
        /// Read from the configuration on every get; it raises no change notification of its own.
        /// </summary>
        public bool IsUsingTedlarBag
        {
            get => _Configuration.HasTedlarBag;
        }
        public E7032Positions CurrentPosition
        {
            get
            {
                return _CurrentPosition;
            }
            set
            {
                SetProperty(ref _CurrentPosition, value);
            }
        }
        public E7032Positions Setpoint
        {
            get
            {
                return _Setpoint;
            }
            set
            {
                SetProperty(ref _Setpoint, value);
            }
        }
        public string TimeRemaining
        {
            get
            {
                return _TimeRemaining;
            }
            set
            {
                SetProperty(ref _TimeRemaining, value);
            }
        }
        public bool IsBackflushFrontPositions
        {
            get
            {
                return _IsBackflushFrontPositions;
            }
            set
            {
                SetProperty(ref _IsBackflushFrontPositions, value);
            }
        }
        public bool IsBackflushBackPositions
        {
            get
            {
                return _IsBackflushBackPositions;
            }
            set
            {
                SetProperty(ref _IsBackflushBackPositions, value);
            }
        }
        public bool IsEnabled
        {
            get
            {
                return _IsEnabled;
            }
            set
            {
                SetProperty(ref _IsEnabled, value);
            }
        }
        #endregion Public View Properties

        #region Private Methods
        private void Initialize()
        {
            // Defaults are set before subscribing, so setting both inlet flags to false does not
            // reach the PropertyChanged handler, and _TotalTime stays zero until a flag changes.
            SetDefaultValues();
            SubscribeToEvents();
        }

        private void InitializeForDesignTime()
        {
            SetDefaultValues();
        }

        /// <summary>
        /// IsEnabled is the inverse of the busy flag, so the screen is disabled while IsBusy is
        /// true.
        /// </summary>
        private void OnIsBusyCallBack(IsBusyChangedEventArgs obj)
        {
            IsEnabled = !obj.Value;
        }

        private void SetDefaultValues()
        {
            CurrentPosition = E7032Positions.OneA;
            Setpoint = E7032Positions.OneA;

            // Both placeholders are the literal 0, giving "0 min 0 sec".
            TimeRemaining = $"{0} min {0} sec";
            IsBackflushBackPositions = false;
            IsBackflushFrontPositions = false;

            IsEnabled = true;
        }

        private void SubscribeToEvents()
        {
            PropertyChanged += BackflushViewModel_PropertyChanged;
            EventAggregator?.GetEvent<IsBusyChangedEvent>().Subscribe(OnIsBusyCallBack);
            EventAggregator?.GetEvent<ProcessElapsedTimeChangedEvent>().Subscribe(OnProcessElapsedTimeCallBack);
        }
        /// <summary>
        /// Counts down from the last computed _TotalTime. Example: a total of 17 min 31.2 sec and 5
        /// minutes elapsed give "12 min 31 sec". Minutes are truncated toward zero, and Seconds is
        /// the whole-second part.
        /// </summary>
        private void OnProcessElapsedTimeCallBack(ProcessElapsedTimeEventArgs obj)
        {
            var timeLeft = _TotalTime - obj.Value;
            TimeRemaining = $"{(int)timeLeft.TotalMinutes} min {timeLeft.Seconds} sec";
        }

        /// <summary>
        /// Only the two inlet flags trigger a recalculation; a change to the configured flush time
        /// is not picked up until one of them changes.
        /// </summary>
        private void BackflushViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IsBackflushBackPositions) || e.PropertyName == nameof(IsBackflushFrontPositions))
            {
                CalculateTotalTimeRemaining();
            }
        }

        private void UnsubscribeFromEvents()
        {
            PropertyChanged -= BackflushViewModel_PropertyChanged;
            EventAggregator?.GetEvent<IsBusyChangedEvent>().Unsubscribe(OnIsBusyCallBack);
            EventAggregator?.GetEvent<ProcessElapsedTimeChangedEvent>().Unsubscribe(OnProcessElapsedTimeCallBack);
        }

        /// <summary>
        /// Minutes added per position on top of the flush time, about 11.4 seconds.
        /// </summary>
        private const double SSV_MOVE_DURATION_MIN = .19;
        private TimeSpan _TotalTime;
        /// <summary>
        /// Example: with a flush time of 2, front only and 8 front positions, the total is (2 +
        /// 0.19) * 8 = 17.52 minutes. With both flags set, the back positions add their own
        /// product.
        /// </summary>
        private void CalculateTotalTimeRemaining()
        {
            double totalMinutes = 0;
            if (IsBackflushFrontPositions)
            {
                totalMinutes += (_Configuration.BackflushFlushTimePerPosition + SSV_MOVE_DURATION_MIN) * AppConstants.NUM_FRONT_STREAM_POSITIONS;
            }
            if (IsBackflushBackPositions)
            {
                totalMinutes += (_Configuration.BackflushFlushTimePerPosition + SSV_MOVE_DURATION_MIN) * AppConstants.NUM_BACK_STREAM_POSITIONS;
            }

            // Rounds to hundredths of a minute, that is to 0.6 seconds, before converting.
            totalMinutes = Math.Round(totalMinutes, 2);

            _TotalTime = TimeSpan.FromMinutes(totalMinutes);


            // 17.52 minutes shows as "17 min 31 sec", since TimeSpan.Seconds drops the 0.2 second
            // fraction.
            TimeRemaining = $"{(int)_TotalTime.TotalMinutes} min {_TotalTime.Seconds} sec";
        }
        #endregion Private Methods

        #region Disposer
        private bool _Disposed;
        /// <summary>
        /// Unsubscribes only on an explicit dispose and only once, while base.Dispose is still
        /// called every time.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromEvents();
                }
                _Disposed = true;
            }
            base.Dispose(disposing);
        }

        #endregion Disposer

    }
}
