/*
 * Builds the default eight-port positions once, on first use of the type. GetPosition returns the
 * entry whose Position equals the requested value, or the shared Unknown position when none
 * matches.
 */
namespace Belrador.IMS.RotaryValvePositions.EightPort
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using Belrador.IMS.Enums;

    public static class DefaultEightPortPositions
    {
        public static Collection<EightPortPosition> Positions { get; } = EightPortPositionFactory.CreateDefaultCollection();

        public static EightPortPosition UnknownPosition { get; } = EightPortPositionFactory.CreateUnknownPosition();

        public static EightPortPosition GetPosition(EightPortValvePositions position)
        {
            var match = Positions.FirstOrDefault(q => q.Position == position);
            if (match == null)
                return UnknownPosition;

            return match;
        }
    }
}
