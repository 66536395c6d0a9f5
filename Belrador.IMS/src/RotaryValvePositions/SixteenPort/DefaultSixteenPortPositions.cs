/*
 * Builds the default sixteen-port positions on first use of the type and falls back to the shared
 * Unknown position when no entry matches. Positions is a writable public field, so assigning it
 * changes what GetPosition searches.
 */
namespace Belrador.IMS.RotaryValvePositions.SixteenPort
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using Belrador.IMS.Enums;

    public static class DefaultSixteenPortPositions
    {
        public static Collection<SixteenPortPosition> Positions = SixteenPortPositionFactory.CreateDefaultCollection();

        public static SixteenPortPosition UnknownPosition { get; } = SixteenPortPositionFactory.CreateUnknownPosition();

        public static SixteenPortPosition GetPosition(SixteenPortValvePositions position)
        {
            var match = Positions.FirstOrDefault(q => q.Position == position);
            if (match == null)
                return UnknownPosition;

            return match;
        }
    }
}
