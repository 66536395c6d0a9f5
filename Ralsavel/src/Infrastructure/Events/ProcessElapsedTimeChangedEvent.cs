/*
 * Declares a Prism event that publishes a process's elapsed time as a TimeSpan.
 */
using Belrador.MVVM.Events;
using Prism.Events;
using System;
using System.Runtime.CompilerServices;

namespace Ralsavel.Infrastructure.Events
{
    public class ProcessElapsedTimeChangedEvent : PubSubEvent<ProcessElapsedTimeEventArgs>
    {
        #region Constructors

        public ProcessElapsedTimeChangedEvent()
        {
        }

        #endregion Constructors
    }

    public class ProcessElapsedTimeEventArgs : GenericChangedEventArgs<TimeSpan>
    {
        #region Constructors

        public ProcessElapsedTimeEventArgs()
        {
        }

        /// <summary>
        /// Unlike the other change events here, this constructor takes no sender; the property name
        /// defaults to the calling member's name.
        /// </summary>
        public ProcessElapsedTimeEventArgs(TimeSpan value, [CallerMemberName] string propertyName = null) : base(value, propertyName)
        {
        }

        #endregion Constructors
    }
}
