/*
 * Adds typed values for the position and its previous and next neighbours to the string-based
 * data.
 */
namespace Belrador.IMS.RotaryValvePositions
{
    public abstract class RotaryValvePositionData<TRotaryPosition>
        : RotaryValvePositionData, IRotaryValvePositionData<TRotaryPosition>
        where TRotaryPosition : struct
    {
        public TRotaryPosition Position { get; set; }
        public TRotaryPosition PreviousPosition { get; set; }
        public TRotaryPosition NextPosition { get; set; }
    }
}
