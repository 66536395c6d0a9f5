/*
 * Runs the queued sequence. It refuses to start without communication or with a tripped heater
 * safety. Otherwise it marks the run in progress and then, one item at a time, takes the first
 * queued or repeat item, moves it to a running status, checks its method, position and amount, and
 * runs it through an E7032Process sub-process. After each item, the per-item CleanUp sets the
 * item's final status; the loop ends when no queued or repeat item is left or an item is
 * cancelled, and the run-level CleanUp then posts the result. Editing a sequence item disables the
 * process until editing ends.
 */
namespace Ralsavel.Modules.Sequence.Process {
    using System;
    using Belrador.Common.Globalization.Dictionaries;
    using Belrador.Common.Modules.Process;
    using Ralsavel.Infrastructure.Events;
    using Ralsavel.Models;
    using Ralsavel.Modules.E7032Process;
    using Prism.Events;

    internal sealed class SequenceProcess : ProcessBase
    {
        private readonly Core _Core;

        internal SequenceProcess(IEventAggregator eventAggregator, Core core)
            : base(eventAggregator)
        {
            _Core = core;
            SubscribeToSequenceItemIsEditingChanged();
        }

        protected override bool PerformProcess(object arg)
        {
            var isCancelled = false;

            SetStatus(MessageDictionary.GetMessage(MessageDictionary.Keys.msg_StartingSequence));
            SetError(String.Empty);

            // Both early returns leave before IsRunInProgress and the LED are set, so neither
            // CleanUp runs for them.
            if (!_Core.IsTestMode && !_Core.IsCommunicating)
            {
                SetStatus(ErrorDictionary.GetErrorMessage(ErrorDictionary.Keys.err_7032_NotCommunicatingWith));
                SetError(ErrorDictionary.GetErrorMessage(ErrorDictionary.Keys.err_7032_NotCommunicatingWith));
                isCancelled = true;

                return isCancelled;
            }
            if(_Core.SafetyTrippedSubscriber.IsSafetyTripped)
            {
                SetStatus("Cannot run sequence when heater safety has tripped");
                SetError("Restart software to reset heater safeties");
                isCancelled = true;
                return isCancelled;
			}

            _Core.SequenceViewModel.IsRunInProgress = true;
            _Core.SetSequenceRunningLED(true);

            // The loop stops at the first cancelled item; a completed item leaves isCancelled
            // false, so the next queued item is taken.
            while (!isCancelled && _Core.SequenceViewModel.GetHasQueuedOrRepeatItems())
            {
                SetStatus(MessageDictionary.GetMessage(MessageDictionary.Keys.msg_RunningSequence));
                var item = _Core.SequenceViewModel.GetFirstQueuedOrRepeatItem();
                if (item == null)
                {
                    isCancelled = true;
                    break;
                }
                // An item already in error stops the whole run with a message asking to reload the
                // sequence, and the item's own status is left unchanged.
                if (item.Status == Belrador.Common.Modules.Sequence.Enums.SequenceStatus.SequenceItemHasError)
                {
                    SetError(ErrorDictionary.GetErrorMessage(ErrorDictionary.Keys.Err_ReloadSequenceWithError));
                    isCancelled = true;
                    break;
                }

                item.IsEnabled = false;

                // A queued item starts fresh, so its times are cleared. A repeat item keeps its
                // times, so StartGC, which sets InjectTime only when it has no value, keeps the
                // earlier inject time.
                if (item.Status == Belrador.Common.Modules.Sequence.Enums.SequenceStatus.SequenceItemQueued)
                {
                    item.Status = Belrador.Common.Modules.Sequence.Enums.SequenceStatus.SequenceItemRunning;
                    item.InjectTime = null;
                    item.EndTime = null;
                    item.StartTime = null;
                }
                else if (item.Status == Belrador.Common.Modules.Sequence.Enums.SequenceStatus.SequenceItemRepeatQueued)
                {
                    item.Status = Belrador.Common.Modules.Sequence.Enums.SequenceStatus.SequenceItemRepeatRunning;
                }
                else
                {
                    // Any other status is unexpected here; the item is cancelled and the run ends
                    // through the run-level cleanup.
                    item.Error = ErrorDictionary.GetErrorMessage(ErrorDictionary.Keys.Err_ItemQueuedWithStatus);
                    isCancelled = true;
                    CleanUp(isCancelled, item);

                    break;
                }

                item.StartTime = DateTime.Now;

                // An empty method name cancels the item before the sub-process starts; item
                // cleanup runs here because the break skips the cleanup at the end of the loop.
                if (item.MethodName == String.Empty)
                {
                    item.Error = ErrorDictionary.GetErrorMessage(ErrorDictionary.Keys.Err_NoMethodLoaded);
                    isCancelled = true;
                    CleanUp(isCancelled, item);

                    break;
                }

                // Both checks run before deciding, so when the position and the amount are both
                // invalid, the item's error holds the amount message.
                if (!ValidatePosition(item.Position))
                {
                    item.Error = "Position error.";
                    isCancelled = true;
                }
                if (!ValidateAmountInj(item.AmountInj))
                {
                    item.Error = "Amount inj error.";
                    isCancelled = true;
                }

                if (!isCancelled)
                {
                    // Start7032 returns true when the sub-process was cancelled or threw.
                    isCancelled = Start7032(item);
                }
                else
                {
                    SetError(ErrorDictionary.GetErrorMessage(ErrorDictionary.Keys.err_ResetValvePositions));
                    isCancelled = true;
                }

                // Runs for every item that reaches this point, whether it ran or failed
                // validation.
                CleanUp(isCancelled, item);
            }

            CleanUp(isCancelled);

            // Setpoints return to idle once the loop ends; the returns before the run starts skip
            // this call.
            _Core.IdleSetpoints();

            return isCancelled;
        }

        /// <summary>
        /// Run-level cleanup clears the in-progress flag and the LED, then posts either the
        /// cancelled message or the all-completed message. A tripped heater safety also adds its
        /// error to a cancelled run.
        /// </summary>
        private void CleanUp(bool isCancelled)
        {
            _Core.SequenceViewModel.IsRunInProgress = false;
            _Core.SetSequenceRunningLED(false);

            if (isCancelled)
            {
                SetStatus(MessageDictionary.GetMessage(MessageDictionary.Keys.msg_RunCancelled));
                if (_Core.SafetyTrippedSubscriber.IsSafetyTripped)
                    SetError("Heater safety tripped, stopping sequence");
			}
            else
                SetStatus(MessageDictionary.GetMessage(MessageDictionary.Keys.msg_AllSequenceItemsCompleted));

            CleanUp();
        }

        /// <summary>
        /// Runs the item through an E7032Process that shares this process's event aggregator and
        /// core. Any exception escaping StartSubProcess becomes the item's error and counts as
        /// cancelled; EndTime is then left unset.
        /// </summary>
        private bool Start7032(SequenceItem item)
        {
            var isCancelled = false;

            try
            {
                item.StartTime = DateTime.Now;

                isCancelled = StartSubProcess(new E7032Process(EventAggregator, _Core), item);

                item.EndTime = DateTime.Now;
            }
            catch (Exception e)
            {
                item.Error = String.Format("SubProcess Error: {0}", e.Message);

                return true;
            }

            return isCancelled;
        }

        /// <summary>
        /// Amounts of zero or less are rejected: 0.5 passes and 0.0 fails.
        /// </summary>
        private bool ValidateAmountInj(double amountInj)
        {
            if (amountInj <= 0.0) return false;
            return true;
        }

        /// <summary>
        /// Only the None position is rejected.
        /// </summary>
        private bool ValidatePosition(Belrador.Instruments.AutoSamplers.Rotary.Enums.E7032Positions position)
        {
           if(position == Belrador.Instruments.AutoSamplers.Rotary.Enums.E7032Positions.None) return false;
           return true;
        }

        /// <summary>
        /// Per-item cleanup: a cancelled item becomes Cancelled. Otherwise Running becomes
        /// Completed and RepeatRunning returns to RepeatQueued, while an item in error keeps that
        /// status.
        /// </summary>
        private void CleanUp(bool isCancelled, SequenceItem item)
        {
            if (isCancelled)
            {
                item.Status = Belrador.Common.Modules.Sequence.Enums.SequenceStatus.SequenceItemCancelled;
                SetStatus(MessageDictionary.GetMessage(MessageDictionary.Keys.msg_RunCancelled));
            }
            else
            {
                if (item.Status != Belrador.Common.Modules.Sequence.Enums.SequenceStatus.SequenceItemHasError)
                {
                    if (item.Status == Belrador.Common.Modules.Sequence.Enums.SequenceStatus.SequenceItemRunning)
                    {
                        item.Status = Belrador.Common.Modules.Sequence.Enums.SequenceStatus.SequenceItemCompleted;
                    }
                    else if (item.Status == Belrador.Common.Modules.Sequence.Enums.SequenceStatus.SequenceItemRepeatRunning)
                    {
                        item.Status = Belrador.Common.Modules.Sequence.Enums.SequenceStatus.SequenceItemRepeatQueued;
                    }
                }

                SetStatus(MessageDictionary.GetMessage(MessageDictionary.Keys.msg_AllSequenceItemsCompleted));
            }

            CleanUp();
        }

        /// <summary>
        /// The null-conditional skips the subscription when there is no event aggregator.
        /// </summary>
        private void SubscribeToSequenceItemIsEditingChanged()
        {
            EventAggregator?
                .GetEvent<SequenceItemIsEditingChangedEvent>()
                .Subscribe(OnSequenceItemIsEditingChangedCallBack);
        }

        /// <summary>
        /// A true value, meaning an item is being edited, disables the process; false enables it
        /// again.
        /// </summary>
        private void OnSequenceItemIsEditingChangedCallBack(SequenceItemIsEditingChangedEventArgs e)
        {
            if (e.Value) Disable();
            else Enable();
        }
    }
}
