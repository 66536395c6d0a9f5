/*
 * Shared base for 7032D sequence steps, built on CoreBase. It publishes step running and finished
 * events through the event aggregator, sends the link-active signal at each tick start, and
 * prefixes error text with the step id. The valve helpers latch a successful loop or stream move
 * in a flag, so later calls stop asking the instrument. Each success resets the step's timer
 * start. In test mode a valve counts as moved once more than ten seconds have passed since the
 * first attempt.
 */
using Belrador.Common.Modules.Process;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Common.Modules.StepStatus.Enums;
using Belrador.Common.Utils;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
using Belrador.Logging;
using Ralsavel.Infrastructure.Directories;
using Ralsavel.Models;
using System;

namespace Ralsavel.Infrastructure.Models.Steps.Base
{
    internal abstract class StepBase : CoreBase
    {
        #region Fields

        private bool _Disposed;

        /// <summary>
        /// These are separate timers for the loop and stream valves. Each starts on its first
        /// test-mode move attempt and is never stopped here, so once past ten seconds every later
        /// attempt also succeeds.
        /// </summary>
        private BelradorStopwatch _LoopTestTimer = new BelradorStopwatch();
        private BelradorStopwatch _StreamTestTimer = new BelradorStopwatch();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The id serves as unique id, group id and description. The 60-minute timeout starts
        /// enabled.
        /// </summary>
        public StepBase(CoreBase core, IProcessStatusPublisher processStatusPublisher, string id) : base(core, processStatusPublisher)
        {
            UniqueId = id;
            GroupId = id;
            Description = id;
            //Set default timeout
            TimeOutMinutes = 60;
            IsTimeOutEnabled = true;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// This flag is latched by the first successful loop move and cleared by nothing shown.
        /// After that, SetLoopValveAndGetSuccess returns true without moving the valve, even for
        /// another position.
        /// </summary>
        protected bool IsLoopValveMovementFinished { get; private set; }

        protected bool IsStreamValveMovementFinished { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Publishes the finished event before the base completes the finish.
        /// </summary>
        protected override bool Finish()
        {
            RaiseStepFinished();
            return base.Finish();
        }

        /// <summary>
        /// Runs at the start of every tick, so the link-active signal is sent for as long as the
        /// step is ticking.
        /// </summary>
        protected override void OnTickBeginning()
        {
            //link condition
            SendLinkActive();
        }

        /// <summary>
        /// Logs the full exception to the logs folder, then records its message as an id-prefixed
        /// step error.
        /// </summary>
        protected override void OnErrorThrown(Exception ex)
        {
            DebugLog.WriteToLog(Paths.Current.Logs, ex, "");
            SetError(ex.Message);
        }

        protected void RaiseStepFinished()
        {
            // With no event aggregator the event is dropped without notice.
            if (EventAggregator is null)
            {
                return;
            }

            EventAggregator.GetEvent<StepChangedEvent>().Publish(new StepChangedEventArgs(GroupId, StepStatusTypes.Finished));
        }

        /// <summary>
        /// Reports the given id as finished instead of GroupId.
        /// </summary>
        protected void RaiseStepFinished(string id)
        {
            if (EventAggregator is null)
            {
                return;
            }

            EventAggregator.GetEvent<StepChangedEvent>().Publish(new StepChangedEventArgs(id, StepStatusTypes.Finished));
        }

        protected void RaiseStepRunning()
        {
            if (EventAggregator is null)
            {
                return;
            }

            // Unlike the finished events, no status value is passed here.
            EventAggregator.GetEvent<StepChangedEvent>().Publish(new StepChangedEventArgs(GroupId));
        }

        protected void ResetValveCounters()
        {
            Instrument7032D.ResetRotaryValveCounters();
        }

        /// <summary>
        /// Prefixes the step id and adds "Error:" only if the text lacks it. For example, id
        /// "Sample Transfer" with "Timeout" gives "Sample Transfer) Error: Timeout". IsErrored
        /// follows the argument, which defaults to true.
        /// </summary>
        protected virtual bool SetError(string value, bool isErrored = true)
        {
            var message = string.Empty;

            if(value.Contains("Error:"))
            {
                message = $"{UniqueId}) {value}";
            }
            else
            {
                message = $"{UniqueId}) Error: {value}";
            }

            IsErrored = isErrored;
            return base.SetError(message);
        }

        /// <summary>
        /// Returns the latched result. The instrument is asked again on each call until one call
        /// succeeds.
        /// </summary>
        protected bool SetLoopValveAndGetSuccess(Instrument7032D.LoopValvePositions lv)
        {
            if (IsLoopValveMovementFinished is false)
            {
                IsLoopValveMovementFinished = SetLoopValve(lv);
            }

            return IsLoopValveMovementFinished;
        }

        /// <summary>
        /// The status helpers pass the message, actual value and setpoint to the shared minute,
        /// second or temperature formatters.
        /// </summary>
        protected void SetStatusByMinutes(string message, TimeSpan actual, TimeSpan setpoint)
        {
            SetStatus(Belrador.Common.Functions.Formats.DateTimes.Minutes.Format(message, actual, setpoint));
        }

        protected void SetStatusByMinutes(string message, double actual, double setpoint)
        {
            SetStatus(Belrador.Common.Functions.Formats.DateTimes.Minutes.Format(message, actual, setpoint));
        }

        protected void SetStatusBySeconds(string message, TimeSpan actual, TimeSpan setpoint)
        {
            SetStatus(Belrador.Common.Functions.Formats.DateTimes.Seconds.Format(message, actual, setpoint));
        }

        protected void SetStatusBySeconds(string message, double actual, double setpoint)
        {
            SetStatus(Belrador.Common.Functions.Formats.DateTimes.Seconds.Format(message, actual, setpoint));
        }

        protected void SetStatusByTemperature(string message, double actual, double setpoint)
        {
            SetStatus(Belrador.Common.Functions.Formats.Status.Temperatures.Format(message, actual, setpoint));
        }

        protected bool SetStreamValveAndGetSuccess(E7032Positions sv)
        {
            if (IsStreamValveMovementFinished is false)
            {
                IsStreamValveMovementFinished = SetStreamValve(sv);
            }

            return IsStreamValveMovementFinished;
        }

        protected override bool Skip()
        {
            SetStatus("Skipping...");
            return base.Skip();
        }

        protected override bool Start()
        {
            RaiseStepRunning();
            return base.Start();
        }

        /// <summary>
        /// Asks the instrument to move the two-way loop valve and copies any non-blank valve status
        /// text into the step status.
        /// </summary>
        private bool SetLoopValve(Instrument7032D.LoopValvePositions lv)
        {
            var result = Instrument7032D.SetTwoWayPositionAndGetSuccess(lv);

            if (!string.IsNullOrWhiteSpace(Instrument7032D.LoopValveStatusMessage))
            {
                SetStatus(Instrument7032D.LoopValveStatusMessage);
            }

            // In test mode the first call starts the timer. Any call after ten seconds overrides a
            // failed result; for example, a call at 10.5 s returns true even if the instrument
            // reported false.
            if (Properties.Settings.Default.IsTestMode)
            {
                if (_LoopTestTimer.IsRunning is false)
                {
                    _LoopTestTimer.Restart();
                }

                if (_LoopTestTimer.Elapsed.TotalSeconds > 10)
                {
                    result = true;
                }
            }

            // A success resets the timer start held by the base class.
            if (result)
            {
                ResetTimerStartTime();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Follows the same flow as SetLoopValve for the stream selector, with its own status text
        /// and test timer.
        /// </summary>
        private bool SetStreamValve(E7032Positions sv)
        {
            var result = Instrument7032D.SetStreamPositionAndGetSuccess(sv);

            if (!string.IsNullOrWhiteSpace(Instrument7032D.StreamSelectStatusMessage))
            {
                SetStatus(Instrument7032D.StreamSelectStatusMessage);
            }

            if (Properties.Settings.Default.IsTestMode)
            {
                if (_StreamTestTimer.IsRunning is false)
                {
                    _StreamTestTimer.Restart();
                }

                if (_StreamTestTimer.Elapsed.TotalSeconds > 10)
                {
                    result = true;
                }
            }

            if (result)
            {
                ResetTimerStartTime();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// This level holds nothing to release, so it only marks itself disposed before passing on
        /// to the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                }

                _Disposed = true;
            }

            base.Dispose(disposing);
        }

        #endregion Methods
    }
}
