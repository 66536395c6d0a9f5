using Belrador.Common.Modules.ApplicationStatus.Publishers;
using Belrador.Common.Modules.Process;
using Belrador.Common.Modules.Timers;
using Belrador.IMS.Enums;
using Ralsavel.Modules.Temperatures;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
using Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D;
using Prism.Events;
using Ralsavel.Models.Instruments;

namespace Ralsavel.Models
{
    /// <summary>
    /// This is the base class for the core of the 7032D instrument.  This class
    /// exists so that the Class can be cloned into itself properly.
    /// </summary>
    internal abstract class CoreBase : TimerBase
    {

        #region Private Fields
        private readonly Instrument _Instrument;
        private readonly bool _IsCopy;
        #endregion Private Fields

        #region Ctor
        /// <summary>
        /// The core timer ticks every 500, in TimerBase units.
        /// </summary>
        internal CoreBase(IEventAggregator eventAggregator, Instrument instrument) : base(new ProcessStatusPublisher(eventAggregator, "Core", "Default"), 500)
        {
            _Instrument = instrument;
            EventAggregator = eventAggregator;
            SafetyTrippedSubscriber = new SafetyTrippedSubscriber(EventAggregator, "SafetyTrippedSubscriber");
        }

        /// <summary>
        /// Copy constructor for steps: shares the instrument, aggregator and safety subscriber, but
        /// gets its own status publisher and timer. A copy leaves the instrument to the core it was
        /// made from when it is disposed.
        /// </summary>
        internal CoreBase(CoreBase core, IProcessStatusPublisher publisher) : base(publisher, 500)
        {
            _Instrument = core._Instrument;
            _IsCopy = true;
            EventAggregator = core.EventAggregator;
            SafetyTrippedSubscriber = core.SafetyTrippedSubscriber;
        }
        #endregion Ctor

        #region Internal Methods

        internal void SetSequenceRunningLED(bool value)
        {
            LEDs.IsSequenceRunning = value;
        }
        internal void SetPressurizingCanisterLED(bool value)
        {
            LEDs.IsPressurizingCanister = value;
        }
        #endregion Internal Methods

        #region Protected methods and Fields
        protected IEventAggregator EventAggregator { get; }
        public bool IsCommunicating => _Instrument.IsCommunicating;

        internal SafetyTrippedSubscriber SafetyTrippedSubscriber { get; }
        protected E7032DLEDs LEDs => _Instrument.LEDs;
        protected E7032DTemperatureZones TemperatureZones => _Instrument.TemperatureZones;
        protected E7032DValves Valves => _Instrument.Valves;
        protected E7032DGCController GCController => _Instrument.GCController;
        protected E7032DPressureSensors PressureSensors => _Instrument.PressureSensors;
        protected Instrument7032D Instrument7032D => _Instrument.Instrument7032D;

        /// <summary>
        /// Currently 7032's will not come back from a disconnect, so we'll use it here to send a passive link active 
        /// message.
        /// </summary>
        protected virtual void SendLinkActive()
        { 
            // Records the current elapsed time before pinging the instrument.
            SetElapsed(Elapsed);
            _Instrument.SendLinkActive();
        }

        protected Instrument7032D.LoopValvePositions LoopValvePosition => _Instrument.LoopValvePosition;
        protected SixteenPortValvePositions StreamSelectValvePositions => _Instrument.StreamSelectValvePosition;

        private bool _Disposed;

        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    // Disposes the instrument it holds, unless this is a copy made with the copy
                    // constructor, which shares that instrument.
                    if (!_IsCopy)
                        _Instrument?.Dispose();
                }
                _Disposed = true;
            }
            base.Dispose(disposing);
        }

        #endregion Protected methods and Fields
    }
}
