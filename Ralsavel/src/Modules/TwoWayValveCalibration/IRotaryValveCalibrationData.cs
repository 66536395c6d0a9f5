/*
 * Supplies read-only rotary valve calibration values; RunCurrent is nullable, so it may be absent.
 */
namespace Ralsavel.Modules.TwoWayValveCalibration
{
    public interface IRotaryValveCalibrationData
    {
        int MovementOffset { get; }
        int StepsPerRotation { get; }
        byte? RunCurrent { get; }
    }
}
