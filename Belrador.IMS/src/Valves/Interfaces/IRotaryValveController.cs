using System.Collections.Generic;
using Belrador.IMS.RotaryValvePositions;

namespace Belrador.IMS.Valves.Interfaces
{
    /// <summary>
    /// Common contract for rotary valve controllers, holding position definitions, current position
    /// and status.
    /// </summary>
    public interface IRotaryValveController
    {
        #region PUBLIC METHODS

        void Communicate();

        /// <summary>
        /// Sets the rotary positions available on this controller.
        /// </summary>
        /// <param name="positions">The positions.</param>
        void SetRotaryPositions(IEnumerable<IRotaryValvePosition> positions);

        void Refresh();

        /// <summary>
        /// Takes an int, while IValveControllerBase takes a long.
        /// </summary>
        void MoveValveXSteps(int steps);

        void Reset();

        /// <summary>
        /// Sets the position.
        /// </summary>
        /// <param name="position">The position.</param>
        bool SetPosition(IRotaryValvePosition position);

        #endregion PUBLIC METHODS

        #region Properties

        byte Comport { get; }

        /// <summary>
        /// True when the valve has half positions between its ports.
        /// </summary>
        bool HasHalfPosition { get; }

        bool IsCommunicating { get; }

        IRotaryValvePosition CurrentPosition { get; }

        RotaryValvePositionCollectionBase RotaryPositions { get; }

        /// <summary>
        /// Gets the valve status message as a string.
        /// </summary>
        /// <value>
        /// The valve status message.
        /// </value>
        string ValveStatusMessage { get; }

        #endregion Properties
    }
}
