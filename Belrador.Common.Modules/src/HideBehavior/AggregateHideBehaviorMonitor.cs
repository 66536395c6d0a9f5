/*
 * Combines the hidden state of several child monitors into one IsHidden flag, using the mode in
 * _AggregateHideBehavior: hide if any child is hidden, or hide only if all are. Children come from
 * the constructor or from AddHideBehaviorMonitor. Each child that is added is subscribed so that
 * its IsHiddenChanged recomputes the aggregate. Every path that changes the children, the mode or
 * the aggregator ends in UpdateIsHidden. Disposing unsubscribes from and disposes each non-null
 * child, then empties the list.
 */
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Modules.HideBehavior
{
    internal sealed class AggregateHideBehaviorMonitor : BindableBase, IAggregateHideBehaviorMonitor
    {
        /*FIELDS******************************************************************************/
        private AggregateHideBehavior _AggregateHideBehavior;
        private bool _IsHidden;
        private bool _Disposed;
        /// <summary>
        /// Held while a child's IsHiddenChanged handler recomputes IsHidden.
        /// </summary>
        private readonly object _Lock = new object();
        /// <summary>
        /// Kept in insertion order. The same monitor may be added twice, giving two list entries.
        /// </summary>
        private readonly List<IHideBehaviorMonitor> _HideBehaviorMonitors = new List<IHideBehaviorMonitor>();

        /*EVENTS******************************************************************************/
        public event EventHandler<bool> IsHiddenChanged;

        /*CONSTRUCTORS************************************************************************/
        internal AggregateHideBehaviorMonitor(string name)
        {
            Name = name;
        }

        internal AggregateHideBehaviorMonitor(string name, AggregateHideBehavior aggregateHideBehavior) : this(name)
        {
            _AggregateHideBehavior = aggregateHideBehavior;
        }

        /// <summary>
        /// Null entries are kept in the list; subscribing and computing IsHidden skip them.
        /// </summary>
        internal AggregateHideBehaviorMonitor(string name, AggregateHideBehavior aggregateHideBehavior, IEnumerable<IHideBehaviorMonitor> hideBehaviorMonitors) : this(name, aggregateHideBehavior)
        {
            _HideBehaviorMonitors.AddRange(hideBehaviorMonitors);
            // Subscribing comes first, then UpdateIsHidden sets the starting value. No outside
            // handler can be attached yet, so IsHiddenChanged raised here has no listeners.
            SubscribeToIsHiddenChanged();
            UpdateIsHidden();
        }

        internal AggregateHideBehaviorMonitor(IEventAggregator eventAggregator, string name, AggregateHideBehavior aggregateHideBehavior, IEnumerable<IHideBehaviorMonitor> hideBehaviorMonitors) : this(name, aggregateHideBehavior, hideBehaviorMonitors)
        {
            // Each non-null child receives the aggregator; this class keeps no reference to it.
            SetEventAggregator(eventAggregator);
        }

        /*PROPERTIES**************************************************************************/
        public bool IsHidden { get => _IsHidden; private set { if (SetProperty(ref _IsHidden, value)) RaiseIsHiddenChanged(value); } }
        public string Name { get; private set; }

        /*METHODS*****************************************************************************/
        public void AddHideBehaviorMonitor(IHideBehaviorMonitor hideBehaviorMonitor)
        {
            _HideBehaviorMonitors.Add(hideBehaviorMonitor);
            SubscribeToIsHiddenChanged(hideBehaviorMonitor);
            // Recomputes at once, so adding a hidden child under IfAnyTrueHide hides the aggregate
            // immediately.
            UpdateIsHidden();
        }

        public void SetAggregateHideBehavior(AggregateHideBehavior value)
        {
            _AggregateHideBehavior = value;
            UpdateIsHidden();
        }

        public void SetEventAggregator(IEventAggregator eventAggregator)
        {
            _HideBehaviorMonitors.ForEach(q =>
            {
                if (q == null) return;
                q.SetEventAggregator(eventAggregator);
            });
            UpdateIsHidden();
        }

        private void HideBehaviorMonitor_IsHiddenChanged(object sender, bool e)
        {
            // The child's reported value e is not used; the aggregate is rebuilt from every
            // child's current IsHidden.
            lock (_Lock) { UpdateIsHidden(); }
        }

        private void RaiseIsHiddenChanged(bool value)
        {
            IsHiddenChanged?.Invoke(this, value);
        }

        private void SubscribeToIsHiddenChanged()
        {
            _HideBehaviorMonitors.ForEach(q => SubscribeToIsHiddenChanged(q));
        }

        private void SubscribeToIsHiddenChanged(IHideBehaviorMonitor hideBehaviorMonitor)
        {
            // Removing the handler before attaching it means a monitor added twice is still
            // subscribed only once.
            UnsubscribeFromIsHiddenChanged(hideBehaviorMonitor);
            if (hideBehaviorMonitor != null) hideBehaviorMonitor.IsHiddenChanged += HideBehaviorMonitor_IsHiddenChanged;
        }

        private void UnsubscribeFromIsHiddenChanged()
        {
            _HideBehaviorMonitors.ForEach(q => UnsubscribeFromIsHiddenChanged(q));
        }

        private void UnsubscribeFromIsHiddenChanged(IHideBehaviorMonitor hideBehaviorMonitor)
        {
            if (hideBehaviorMonitor != null) hideBehaviorMonitor.IsHiddenChanged -= HideBehaviorMonitor_IsHiddenChanged;
        }

        private void UpdateIsHidden()
        {
            switch (_AggregateHideBehavior)
            {
                case AggregateHideBehavior.Default:
                case AggregateHideBehavior.IfAnyTrueHide:
                    // With no monitors, Any gives false, so the aggregate shows; null children are
                    // skipped.
                    IsHidden = _HideBehaviorMonitors.Any(q => q != null && q.IsHidden);
                    return;

                case AggregateHideBehavior.IfAllTrueHide:
                    // Nulls pass the test, so only non-null children decide. An empty list gives
                    // true, so with no monitors the aggregate hides. Example: children false and
                    // true hide the aggregate under IfAnyTrueHide but show it here.
                    IsHidden = _HideBehaviorMonitors.All(q => q == null || q.IsHidden);
                    return;

                default:
                    // Any other enum value shows the aggregate.
                    IsHidden = false;
                    return;
            }
        }

        ~AggregateHideBehaviorMonitor()
        {
            // Passing false leaves the children untouched; only the disposed flag is set.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Cleanup is already done, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Calls after the first do nothing.
            if (_Disposed) return;
            if (disposing)
            {
                UnsubscribeFromIsHiddenChanged();
                _HideBehaviorMonitors.ForEach(q =>
                {
                    if (q == null) return;
                    q.Dispose();
                });
                // After clearing, a later UpdateIsHidden sees no children.
                _HideBehaviorMonitors.Clear();
            }
            _Disposed = true;
        }
    }
}
