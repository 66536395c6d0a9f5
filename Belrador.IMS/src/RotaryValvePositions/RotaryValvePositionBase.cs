/*
 * Wraps a position data object as a read-only rotary valve position: each property and
 * GetInfoString forwards to the stored data, and GetIsVoltageWithinWindow turns the data's min/max
 * bounds into a test on an encoder voltage. Equality and hashing use only TargetVoltage. Two
 * positions with the same target therefore compare equal even if their names differ, though
 * Equals(object) also demands the same runtime type.
 */
namespace Belrador.IMS.RotaryValvePositions
{

    public abstract class RotaryValvePositionBase
        : IRotaryValvePosition
    {
        public RotaryValvePositionBase(RotaryValvePositionData rotaryPositionData)
        {
            Data = rotaryPositionData;
        }

        public string DisplayName
        {
            get { return Data.DisplayName; }
        }

        public bool IsOffPosition
        {
            get { return Data.IsOffPosition; }
        }

        public double MaxVoltageWindow
        {
            get { return Data.MaxVoltageWindow; }
        }

        public double MinVoltageWindow
        {
            get { return Data.MinVoltageWindow; }
        }

        public string NextPositionAsString
        {
            get { return Data.NextPositionAsString; }
        }

        public string PositionAsString
        {
            get { return Data.PositionAsString; }
        }

        public string PreviousPositionAsString
        {
            get { return Data.PreviousPositionAsString; }
        }

        public double TargetVoltage
        {
            get { return Data.TargetVoltage; }
        }

        public bool VoltageWindowOverlaps
        {
            get { return Data.VoltageWindowOverlaps; }
        }

        protected IRotaryValvePositionData Data { get; }

        /// <summary>
        /// Compares target voltages exactly with double.Equals, so 2.5 and 2.5000001 are different
        /// positions. Unlike Equals(object), this overload makes no type check.
        /// </summary>
        public bool Equals(IRotaryValvePosition other)
        {
            if (other == null)
                return false;

            return TargetVoltage.Equals(other.TargetVoltage);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals(obj as IRotaryValvePosition);
        }

        /// <summary>
        /// Hashes only TargetVoltage, matching Equals, so equal positions fall in the same bucket.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                const int hashingBase = 13;
                const int hashingMultiplier = 397;

                int hash = hashingBase;
                hash = (hash * hashingMultiplier) ^ TargetVoltage.GetHashCode();
                return hash;
            }
        }

        public string GetInfoString()
        {
            return Data.GetInfoString();
        }

        public bool GetIsVoltageWithinWindow(double encoderVoltage)
        {
            // An overlapping window wraps past the top of the voltage range, so min is above max.
            // For example, min 4.8675 and max 0.0075 accept 4.95 and 0.005 but reject 2.0.
            if (VoltageWindowOverlaps)
            {
                if (encoderVoltage >= MinVoltageWindow)
                    return true;

                if (encoderVoltage <= MaxVoltageWindow)
                    return true;

                return false;
            }

            // In a normal window both bounds are inclusive, so a reading exactly on min or max
            // counts as inside.
            if (encoderVoltage < MinVoltageWindow)
                return false;

            if (encoderVoltage > MaxVoltageWindow)
                return false;

            return true;
        }
    }
}
