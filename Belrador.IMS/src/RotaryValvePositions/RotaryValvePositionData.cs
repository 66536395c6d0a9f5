/*
 * Holds the settings of one valve position: display name, off flag, target voltage and window
 * bounds. It also keeps string forms of the position and its neighbours.
 */
namespace Belrador.IMS.RotaryValvePositions
{
    public abstract class RotaryValvePositionData
        : IRotaryValvePositionData
    {
        public string PositionAsString { get; set; }
        public bool IsOffPosition { get; set; }
        public string DisplayName { get; set; }
        public double TargetVoltage { get; set; }
        public double MinVoltageWindow { get; set; }
        public double MaxVoltageWindow { get; set; }
        public bool VoltageWindowOverlaps { get; set; }
        public string NextPositionAsString { get; set; }
        public string PreviousPositionAsString { get; set; }

        /// <summary>
        /// Returns the values on one line, for example "A Is Off Position[False] Target Volt[2.5]
        /// …". Numbers are formatted with the current culture.
        /// </summary>
        public string GetInfoString()
        {
            return $"{DisplayName} Is Off Position[{IsOffPosition}] Target Volt[{TargetVoltage}] Min Volt Window[{MinVoltageWindow}] Max Volt Window[{MaxVoltageWindow}] Voltage Window Overlaps[{VoltageWindowOverlaps}]";
        }
    }
}
