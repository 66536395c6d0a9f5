using Prism.Events;

namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// What a UnicardController needs to build its board: the board file and calibration are
    /// read from CalibrationPath ("Unicard{BoardNumber}.xml" and ".Calibration").
    /// </summary>
    public interface IUnicardControllerParameters
    {
        IEventAggregator EventAggregator { get; }

        byte BoardNumber { get; }

        /// <summary>
        /// The serial port number ("COM" + Comport); 0 means not connected.
        /// </summary>
        byte Comport { get; }

        string LogDirectory { get; }

        /// <summary>
        /// When true the controller always reports communicating.
        /// </summary>
        bool IsTestMode { get; }

        string CalibrationPath { get; }
    }
}
