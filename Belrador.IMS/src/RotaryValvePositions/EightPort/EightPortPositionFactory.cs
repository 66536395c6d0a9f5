/*
 * Builds eight-port positions from settings that extension methods derive from each enum value.
 * CreateDefault copies every field onto one data object, including the previous and next
 * neighbours and their string forms, and wraps it in a position. CreateDefaultCollection lists
 * sixteen values explicitly, from Zero to Eight in half steps; Unknown is built separately by
 * CreateUnknownPosition. Each call returns new instances, so positions from separate calls are
 * distinct objects.
 */
namespace Belrador.IMS.RotaryValvePositions.EightPort
{
    using System.Collections.ObjectModel;
    using Belrador.IMS.Enums;
    using Belrador.IMS.Extensions;

    internal static class EightPortPositionFactory
    {
        /// <summary>
        /// Neighbour fields are computed here from the enum, so the strings always agree with the
        /// enum values they describe. For example, NextPositionAsString equals
        /// GetNextPosition().AsString() for the same value.
        /// </summary>
        internal static EightPortPosition CreateDefault(EightPortValvePositions position)
        {
            var data = new EightPortPositionData
            {
                IsOffPosition = position.GetIsOffPosition(),
                DisplayName = position.GetDisplayName(),
                MaxVoltageWindow = position.GetMaxVoltageWindow(),
                MinVoltageWindow = position.GetMinVoltageWindow(),
                NextPosition = position.GetNextPosition(),
                NextPositionAsString = position.GetNextPosition().AsString(),
                Position = position,
                PositionAsString = position.AsString(),
                PreviousPosition = position.GetPreviousPosition(),
                PreviousPositionAsString = position.GetPreviousPosition().AsString(),
                TargetVoltage = position.GetTargetVoltage(),
                VoltageWindowOverlaps = position.GetDoesVoltageWindowOverlap()
            };

            return new EightPortPosition(data);
        }

        internal static Collection<EightPortPosition> CreateDefaultCollection()
        {
            // The order written here is the list order. It decides which entry a first-match
            // lookup finds when voltage windows overlap.
            return new Collection<EightPortPosition>
            {
                CreateDefault(EightPortValvePositions.Zero),
                CreateDefault(EightPortValvePositions.One),
                CreateDefault(EightPortValvePositions.OneDotFive),
                CreateDefault(EightPortValvePositions.Two),
                CreateDefault(EightPortValvePositions.TwoDotFive),
                CreateDefault(EightPortValvePositions.Three),
                CreateDefault(EightPortValvePositions.ThreeDotFive),
                CreateDefault(EightPortValvePositions.Four),
                CreateDefault(EightPortValvePositions.FourDotFive),
                CreateDefault(EightPortValvePositions.Five),
                CreateDefault(EightPortValvePositions.FiveDotFive),
                CreateDefault(EightPortValvePositions.Six),
                CreateDefault(EightPortValvePositions.SixDotFive),
                CreateDefault(EightPortValvePositions.Seven),
                CreateDefault(EightPortValvePositions.SevenDotFive),
                CreateDefault(EightPortValvePositions.Eight)
            };
        }

        /// <summary>
        /// Built with CreateDefault like the others, but kept out of the default collection so that
        /// it only serves as the fallback.
        /// </summary>
        internal static EightPortPosition CreateUnknownPosition()
        {
            return CreateDefault(EightPortValvePositions.Unknown);
        }
    }
}
