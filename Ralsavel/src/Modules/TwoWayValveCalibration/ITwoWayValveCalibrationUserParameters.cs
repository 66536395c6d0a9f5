/*
 * Holds two-way valve calibration parameters that callers can set. The voltage-difference averages
 * are strings, and backlash and steps per rotation are integers.
 */
using System.Collections.ObjectModel;

namespace Ralsavel.Modules.TwoWayValveCalibration
{
    public interface ITwoWayValveCalibrationUserParameters
    {
        /// <summary>
        /// ObservableCollection notifies listeners whenever log entries are added or removed.
        /// </summary>
        ObservableCollection<string> ActivityLog { get; }

        string AverageLongMovementVoltageDiff { get; set; }

        string AverageShortMovementVoltageDiff { get; set; }

        string AverageVoltageDiff { get; set; }

        int BackLashOffset { get; set; }

        int StepsPerFullRotation { get; set; }
    }
}
