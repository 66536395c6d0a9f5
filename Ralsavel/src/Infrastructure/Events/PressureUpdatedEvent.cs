/*
 * Declares a Prism event that publishes a pressure reading together with an average pressure.
 */
using Prism.Events;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Ralsavel.Infrastructure.Events
{
    public class PressureUpdatedEvent : PubSubEvent<PressureUpdatedEventArgs>
    {
        #region Constructors

        public PressureUpdatedEvent()
        {
        }

        #endregion Constructors
    }

    public class PressureUpdatedEventArgs : PropertyChangedEventArgs
    {
        #region Constructors

        /// <summary>
        /// Both readings are set only here and exposed through get-only properties; PropertyName
        /// comes from the caller's member name via CallerMemberName unless passed.
        /// </summary>
        public PressureUpdatedEventArgs(double pressure, double pressureAverage, [CallerMemberName] string propertyName = null) : base(propertyName)
        {
            Pressure = pressure;
            PressureAverage = pressureAverage;
        }

        #endregion Constructors

        #region Properties

        public double Pressure { get; }

        public double PressureAverage { get; }

        #endregion Properties
    }
}
