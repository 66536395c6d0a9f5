/*
 * Payload for DefaultMethodChangedEvent: the method extension as Value, plus a Filter that
 * subscribers compare against their own filter.
 */
using Belrador.MVVM.Events;
using System.Runtime.CompilerServices;

namespace Belrador.Common.Modules.Method.Events
{
    public class DefaultMethodChangedEventArgs : GenericChangedEventArgs<string, string>
    {
        public DefaultMethodChangedEventArgs() : base() { }

        public DefaultMethodChangedEventArgs(string value, string filter, [CallerMemberName] string propertyName = null, object sender = null) : base(value, filter, propertyName, sender) { }
    }
}
