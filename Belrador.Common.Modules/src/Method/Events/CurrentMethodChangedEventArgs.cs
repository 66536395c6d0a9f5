/*
 * Payload for CurrentMethodChangedEvent: the method extension as Value, plus a Filter that
 * subscribers compare against their own filter.
 */
using Belrador.MVVM.Events;
using System.Runtime.CompilerServices;

namespace Belrador.Common.Modules.Method.Events
{
    public class CurrentMethodChangedEventArgs : GenericChangedEventArgs<string, string>
    {
        public CurrentMethodChangedEventArgs() : base() { }

        public CurrentMethodChangedEventArgs(string value, string filter, [CallerMemberName] string propertyName = null, object sender = null) : base(value, filter, propertyName, sender) { }
    }
}
