using Prism.Events;
using System;

namespace Belrador.Common.Modules.HideBehavior
{
    /// <summary>
    /// Watches some state and reports whether the element it governs is hidden. IsHiddenChanged
    /// carries the new IsHidden value.
    /// </summary>
    public interface IHideBehaviorMonitor : IDisposable
    {
        bool IsHidden { get; }

        event EventHandler<bool> IsHiddenChanged;

        /// <summary>
        /// Monitors that listen to aggregator events subscribe on the aggregator given here.
        /// </summary>
        void SetEventAggregator(IEventAggregator eventAggregator);
    }
}
