/*
 * Exception for a rotary valve move. It can carry the valve name, current and target voltage,
 * target position and attempt count, and ToString prints these instead of the message.
 */
using System;
using System.Runtime.Serialization;

namespace Belrador.IMS.Valves.Exceptions
{
    [Serializable]
    public class RotaryValveException : Exception
    {
        #region Constructor

        public RotaryValveException() { }

        public RotaryValveException(string message) : base(message) { }
        /// <summary>
        /// Only this constructor fills the five properties. With the other constructors, ValveName
        /// and TargetPosition stay null and the numbers stay zero.
        /// </summary>
        public RotaryValveException(string message,
            string valveName,
            double currentVoltage,
            double targetVoltage,
            string targetPosition,
            int attempts) : base(message)
        {
            ValveName = valveName;
            CurrentVoltage = currentVoltage;
            TargetVoltage = targetVoltage;
            TargetPosition = targetPosition;
            Attempts = attempts;
        }

        public RotaryValveException(string message, Exception inner) : base(message, inner) { }

        #endregion

        #region Methods

        /// <summary>
        /// This replaces the base text, so the message, inner exception and stack trace are left
        /// out. Voltages print with three decimals in the current culture, so 4.84 shows as 4.840.
        /// </summary>
        public override string ToString()
        {
            // If an exception built without valve details is printed, the brackets come out empty
            // for the names and 0.000 or 0 for the numbers.
            return $"Valve[{ValveName}] Current Volt.[{CurrentVoltage.ToString("N3")}] " +
                $"Target Volt.[{TargetVoltage.ToString("N3")}] Target Position[{TargetPosition}] # of Attempts[{Attempts.ToString()}]";
        }

        protected RotaryValveException(SerializationInfo info, StreamingContext context)
        : base(info, context) { }

        #endregion

        #region Properties

        public string ValveName { get; }

        public double CurrentVoltage { get; }

        public double TargetVoltage { get; }

        public string TargetPosition { get; }

        public int Attempts { get; }

        #endregion
    }
}
