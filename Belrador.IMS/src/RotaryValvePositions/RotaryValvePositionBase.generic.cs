/*
 * Adds a typed Position to the base rotary position and widens equality. Two typed positions match
 * when their Position values are equal, or, failing that, when their target voltages are equal.
 * Equals(object) tries the base's same-type test first, then falls back to the typed comparison,
 * which checks no runtime type.
 */
using System;

namespace Belrador.IMS.RotaryValvePositions
{
	public abstract class RotaryValvePositionBase<TRotaryPosition> : RotaryValvePositionBase, IRotaryValvePosition<TRotaryPosition>
		where TRotaryPosition : struct
	{
		public RotaryValvePositionBase(RotaryValvePositionData<TRotaryPosition> rotaryPositionData) : base(rotaryPositionData)
		{
		}

		protected new IRotaryValvePositionData<TRotaryPosition> Data => base.Data as IRotaryValvePositionData<TRotaryPosition>;
		public TRotaryPosition NextPosition => Data.NextPosition;

		public TRotaryPosition Position => Data.Position;

		public TRotaryPosition PreviousPosition => Data.PreviousPosition;

		public bool Equals(IRotaryValvePosition<TRotaryPosition> other)
		{
			if (other == null)
				return false;

			if (Position.Equals(other.Position))
				return true;

			if (((IEquatable<IRotaryValvePosition>)this).Equals(other))
				return true;

			return false;
		}

		public override bool Equals(object obj)
		{
			if (base.Equals(obj))
				return true;

			return Equals(obj as IRotaryValvePosition<TRotaryPosition>);
		}

		public override int GetHashCode()
		{
			int hashCode = base.GetHashCode();
			// Mixes the base hash, which comes from the target voltage, with the hash of Position.
			hashCode = (hashCode * 397) ^ Position.GetHashCode();
			return hashCode;
		}
	}
}
