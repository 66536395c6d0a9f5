using Belrador.Common.Enums;
using Belrador.IMS.Valves;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.SL2.Interfaces;
using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base
{
    /// <summary>
    /// Everything a rotary inlet is built from: its Unicard board (the UnicardController
    /// parameters), the comports of its two IMS valve controllers and the configured loop valve
    /// and GC types. Built by RotaryInstrumentParametersFactory.
    /// </summary>
    public class RotaryInstrumentParametersBase : IUnicardControllerParameters
    {
        #region Properties

        public RotaryInletTypes InletType { get; internal set; }

        public IEventAggregator EventAggregator { get; internal set; }

        public byte BoardNumber { get; internal set; }

        /// <summary>
        /// The Unicard's comport; 0 leaves the board unconnected.
        /// </summary>
        public byte Comport { get; internal set; }

        public byte StreamValveComport { get; internal set; }

        public byte TwoWayValveComport { get; internal set; }

        public ValveControllerType TwoWayValveType { get; internal set; }

        public GCType GCType { get; internal set; }

        public string CalibrationPath { get; internal set; }

        public string LogDirectory { get; internal set; }

        /// <summary>
        /// Missed board replies in a row before the board counts as not communicating.
        /// </summary>
        public int CommFailCountThreshold { get; internal set; }

        /// <summary>
        /// Always false here: the inlet reports its real link state.
        /// </summary>
        public bool IsTestMode { get; internal set; }

        #endregion
    }
}
