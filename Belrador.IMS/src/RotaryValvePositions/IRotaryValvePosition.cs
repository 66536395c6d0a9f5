using System;

namespace Belrador.IMS.RotaryValvePositions
{
    /// <summary>
    /// Sets common accessors that should be avaialble in all Rotary Valve Positions regardless of application
    /// </summary>
    public interface IRotaryValvePosition :
        IRotaryValvePositionData,
        IEquatable<IRotaryValvePosition>
    {
        #region METHODS

        /// <summary>
        /// True when the encoder voltage falls within this position's window.
        /// </summary>
        bool GetIsVoltageWithinWindow(double encoderVoltage);

        #endregion METHODS
    }

    /// <summary>
    /// Typed form that also exposes this position and its neighbours as the valve's own position
    /// enum.
    /// </summary>
    public interface IRotaryValvePosition<TRotaryPosition> :
        IRotaryValvePosition,
        IRotaryValvePositionData,
        IEquatable<IRotaryValvePosition>
        where TRotaryPosition : struct
    {
        TRotaryPosition NextPosition { get; }

        TRotaryPosition Position { get; }

        TRotaryPosition PreviousPosition { get; }
    }

    /// <summary>
    /// Position data shared by every rotary valve, independent of the enum type used.
    /// </summary>
    public interface IRotaryValvePositionData
    {
        #region Properties

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        string DisplayName { get; }

        /// <summary>
        /// True for positions the valve treats as off, such as Zero and the half positions in
        /// CommonValvePosition.
        /// </summary>
        bool IsOffPosition { get; }

        /// <summary>
        /// Gets the maximum voltage window.
        /// </summary>
        /// <value>
        /// The maximum voltage window.
        /// </value>
        double MaxVoltageWindow { get; }

        /// <summary>
        /// Gets the minimum voltage window.
        /// </summary>
        /// <value>
        /// The minimum voltage window.
        /// </value>
        double MinVoltageWindow { get; }

        /// <summary>
        /// Gets the position of the next valve as a string
        /// </summary>
        /// <value>
        /// The next position as string.
        /// </value>
        string NextPositionAsString { get; }

        /// <summary>
        /// Gets the valve position as a string.
        /// </summary>
        /// <value>
        /// The valve position as string.
        /// </value>
        string PositionAsString { get; }

        /// <summary>
        /// Gets the position of the previous valve position as a string
        /// </summary>
        /// <value>
        /// The previous position as string.
        /// </value>
        string PreviousPositionAsString { get; }

        /// <summary>
        /// Gets the target voltage.
        /// </summary>
        /// <value>
        /// The target voltage.
        /// </value>
        double TargetVoltage { get; }

        /// <summary>
        /// Gets the flag value of whether or not the voltage windows of this position overlap with other valve positions.
        /// </summary>
        /// <value>
        /// The voltage window overlaps.
        /// </value>
        bool VoltageWindowOverlaps { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets the information string.
        /// </summary>
        /// <returns></returns>
        string GetInfoString();

        #endregion Methods
    }

    /// <summary>
    /// Typed form of the position data that exposes the position and its neighbours as the valve's
    /// own enum.
    /// </summary>
    public interface IRotaryValvePositionData<TRotaryPosition> :
        IRotaryValvePositionData
        where TRotaryPosition : struct
    {
        #region Properties

        /// <summary>
        /// Gets the position of the next valve as a TRotaryPosition
        /// </summary>
        /// <value>
        /// The next position.
        /// </value>
        TRotaryPosition NextPosition { get; }

        /// <summary>
        /// Gets the position of this valve.
        /// </summary>
        /// <value>
        /// The position.
        /// </value>
        TRotaryPosition Position { get; }

        /// <summary>
        /// Gets the position of the previous valve as a TRotaryPosition
        /// </summary>
        /// <value>
        /// The previous position.
        /// </value>
        TRotaryPosition PreviousPosition { get; }

        #endregion Properties
    }
}
