/*
 * Builds sixteen-port positions the same way as the eight-port factory, filling every data field
 * from extension methods on the enum value. The default collection is built by enumerating the
 * enum rather than from a fixed list, skipping Unknown and Zero.
 */
namespace Belrador.IMS.RotaryValvePositions.SixteenPort
{
    using System;
    using System.Collections.ObjectModel;
    using Belrador.IMS.Enums;
    using Belrador.IMS.Extensions;

    internal static class SixteenPortPositionFactory
    {
        internal static SixteenPortPosition CreateDefault(SixteenPortValvePositions position)
        {
            var data = new SixteenPortPositionData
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

            return new SixteenPortPosition(data);
        }

        internal static SixteenPortPosition CreateUnknownPosition()
        {
            return CreateDefault(SixteenPortValvePositions.Unknown);
        }

        /// <summary>
        /// Enum.GetValues returns values sorted by their underlying numbers, and that order becomes
        /// the list order. Two names sharing one number would produce two entries.
        /// </summary>
        internal static Collection<SixteenPortPosition> CreateDefaultCollection()
        {
            var collection = new Collection<SixteenPortPosition>();
            foreach (var value in Enum.GetValues(typeof(SixteenPortValvePositions)))
            {
                var position = (SixteenPortValvePositions)value;
                // Unknown serves only as the separate fallback built by CreateUnknownPosition.
                if (position == SixteenPortValvePositions.Unknown)
                    continue;

                // Zero is left out here, so a lookup for Zero returns the Unknown position. The
                // eight-port default list does include Zero.
                if (position == SixteenPortValvePositions.Zero)
                    continue;

                collection.Add(CreateDefault(position));
            }

            return collection;
        }
    }
}
