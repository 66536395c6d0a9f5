using Belrador.Common.Enums;
using Belrador.IMS.Valves;
using Belrador.Instruments.AutoSamplers.Rotary.Configuration;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments
{
    /// <summary>
    /// Gathers the configuration of a rotary inlet into its parameters.
    /// </summary>
    public static class RotaryInstrumentParametersFactory
    {
        /// <summary>
        /// The comports are the ones in the configuration item. The board definition and its
        /// calibration are read from calibrationPath; configurationPath holds nothing the inlet
        /// reads.
        /// </summary>
        public static RotaryInstrumentParametersBase Create(
            IEventAggregator eventAggregator,
            ConfigurationItem configurationItem,
            string calibrationPath,
            string configurationPath,
            byte boardNumber,
            ValveControllerType twoWayValveType,
            GCType gcType,
            string logDirectory,
            int commFailCountThreshold)
        {
            return new RotaryInstrumentParametersBase
            {
                InletType = configurationItem.InletType,
                EventAggregator = eventAggregator,
                BoardNumber = boardNumber,
                Comport = configurationItem.UnicardComport,
                StreamValveComport = configurationItem.StreamValveComport,
                TwoWayValveComport = configurationItem.LoopValveComport,
                TwoWayValveType = twoWayValveType,
                GCType = gcType,
                CalibrationPath = calibrationPath,
                LogDirectory = logDirectory,
                CommFailCountThreshold = commFailCountThreshold
            };
        }
    }
}
