/*
 * Narrows the base collection's results to positions typed by TPosition. The string and voltage
 * lookups convert with "as", so a result of another type comes back as null instead of throwing.
 * The enum lookup uses Cast, which throws if it reaches an entry of another type before finding a
 * match.
 */
namespace Belrador.IMS.RotaryValvePositions
{
    using System.Linq;

    public abstract class RotaryValvePositionCollectionBase<TPosition>
        : RotaryValvePositionCollectionBase
        where TPosition : struct
    {
        /// <summary>
        /// Null when no fallback has been set or when the fallback is not typed by TPosition.
        /// </summary>
        public new IRotaryValvePosition<TPosition> UnknownPosition
        {
            get { return base.UnknownPosition as IRotaryValvePosition<TPosition>; }
        }

        public IRotaryValvePosition<TPosition> GetPosition(TPosition position)
        {
            // Equals on the struct compares values, so two equal enum values match even though
            // both are boxed.
            var match = Positions.Cast<IRotaryValvePosition<TPosition>>().FirstOrDefault(q => q.Position.Equals(position));
            if (match == null)
                return UnknownPosition;

            return match;
        }

        public new IRotaryValvePosition<TPosition> GetPosition(string position)
        {
            return base.GetPosition(position) as IRotaryValvePosition<TPosition>;
        }

        public new IRotaryValvePosition<TPosition> GetPositionByDisplayName(string displayName)
        {
            return base.GetPositionByDisplayName(displayName) as IRotaryValvePosition<TPosition>;
        }

        public new IRotaryValvePosition<TPosition> GetPositionByEncoderVoltage(double encoderVoltage)
        {
            return base.GetPositionByEncoderVoltage(encoderVoltage) as IRotaryValvePosition<TPosition>;
        }

        public new IRotaryValvePosition<TPosition> GetPositionByTargetVoltage(double targetVoltage)
        {
            return base.GetPositionByTargetVoltage(targetVoltage) as IRotaryValvePosition<TPosition>;
        }
    }
}
