/*
 * From construction on, listens on the aggregator for CurrentMethodChangedEvent. It re-raises the
 * extension as a plain .NET event, but only for payloads whose filter equals its own.
 */
using Belrador.Common.Modules.Method.Events;
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System;

namespace Belrador.Common.Modules.Method.Models
{
    public sealed class CurrentMethodChangedSubscriber : EventAggregatorBindableBase
    {
        /*FIELDS*****************************************************************************/
        private readonly string _Filter;

        public event EventHandler<string> CurrentMethodChanged;

        /*CONSTRUCTORS***********************************************************************/
        public CurrentMethodChangedSubscriber(IEventAggregator eventAggregator, string filter) : base(eventAggregator)
        {
            _Filter = filter;
            SubscribeToCurrentMethodChanged();
        }

        /*METHODS****************************************************************************/
        private void OnCurrentMethodChangedCallBack(CurrentMethodChangedEventArgs e)
        {
            // The string comparison is ordinal and case-sensitive, so filters "A" and "a" do not
            // match; a null filter matches only a null filter.
            if (e.Filter == _Filter) RaiseCurrentMethodChanged(e.Value);
        }

        private void RaiseCurrentMethodChanged(string methodExtension)
        {
            CurrentMethodChanged?.Invoke(this, methodExtension);
        }

        private void SubscribeToCurrentMethodChanged()
        {
            // Prism's default subscription holds the subscriber weakly, so it receives events only
            // while something else, such as a MethodViewItem, references it.
            EventAggregator?.GetEvent<CurrentMethodChangedEvent>().Subscribe(OnCurrentMethodChangedCallBack);
        }
    }
}
