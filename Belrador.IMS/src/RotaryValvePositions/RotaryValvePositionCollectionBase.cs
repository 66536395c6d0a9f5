/*
 * Holds an ordered list of valve positions plus a separate fallback position. Every lookup scans
 * the list in insertion order, returns the first match, and returns UnknownPosition when nothing
 * matches. UnknownPosition stays null until SetUnknownPosition is called, so lookups before that
 * can return null.
 */
namespace Belrador.IMS.RotaryValvePositions
{
    using System.Collections.Generic;
    using System.Linq;

    public abstract class RotaryValvePositionCollectionBase
    {
        public IEnumerable<IRotaryValvePosition> Positions
        {
            get { return PositionsList; }
        }

        public IRotaryValvePosition UnknownPosition { get; private set; }

        protected List<IRotaryValvePosition> PositionsList { get; } = new List<IRotaryValvePosition>();

        /// <summary>
        /// A null or empty string returns the fallback without scanning the list.
        /// </summary>
        public IRotaryValvePosition GetPosition(string position)
        {
            if (string.IsNullOrEmpty(position))
                return UnknownPosition;

            var match = Positions.FirstOrDefault(q => q.PositionAsString == position);
            if (match == null)
                return UnknownPosition;

            return match;
        }

        public IRotaryValvePosition GetPositionByDisplayName(string displayName)
        {
            if (string.IsNullOrEmpty(displayName))
                return UnknownPosition;

            var match = Positions.FirstOrDefault(q => q.DisplayName == displayName);
            if (match == null)
                return UnknownPosition;

            return match;
        }

        public IRotaryValvePosition GetPositionByEncoderVoltage(double encoderVoltage)
        {
            // With overlapping voltage windows, the earliest entry in the list wins. For example,
            // if two windows both contain 2.4 V, the one added first is returned.
            var match = Positions.FirstOrDefault(q => q.GetIsVoltageWithinWindow(encoderVoltage));
            if (match == null)
                return UnknownPosition;

            return match;
        }

        public IRotaryValvePosition GetPositionByTargetVoltage(double targetVoltage)
        {
            // Uses exact double equality, so a computed voltage that differs in the last bit
            // returns the fallback.
            var match = Positions.FirstOrDefault(q => q.TargetVoltage == targetVoltage);
            if (match == null)
                return UnknownPosition;

            return match;
        }

        /// <summary>
        /// Removes an equal entry and adds the new one at the end. Replacing a position therefore
        /// also moves it last, lowering its priority in first-match lookups. Only the first equal
        /// entry is removed.
        /// </summary>
        public void SetPosition(IRotaryValvePosition position)
        {
            if (Positions.Contains(position))
                PositionsList.Remove(position);

            PositionsList.Add(position);
        }

        /// <summary>
        /// Replaces the whole list. A null argument makes AddRange throw after the list has already
        /// been cleared.
        /// </summary>
        public void SetPositions(IEnumerable<IRotaryValvePosition> positions)
        {
            if (PositionsList.Any())
                PositionsList.Clear();

            PositionsList.AddRange(positions);
        }

        public void SetUnknownPosition(IRotaryValvePosition unknownPosition)
        {
            UnknownPosition = unknownPosition;
        }
    }
}
