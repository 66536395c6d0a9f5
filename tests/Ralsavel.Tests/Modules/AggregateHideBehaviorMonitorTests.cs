/*
 * Checks that an AggregateHideBehaviorMonitor skips a null child when it computes whether to hide.
 */
using Belrador.Common.Modules.HideBehavior;
using Prism.Events;
using Xunit;

namespace Ralsavel.Tests.Modules
{
    public class AggregateHideBehaviorMonitorTests
    {
        [Fact]
        public void NullChildIsSkippedWhenTheAggregateIsComputed()
        {
            var eventAggregator = new EventAggregator();
            // With no children, IfAllTrueHide hides.
            var hiddenChild = new AggregateHideBehaviorMonitor(eventAggregator, "Hidden", AggregateHideBehavior.IfAllTrueHide, new IHideBehaviorMonitor[0]);

            // The null entry is passed over, and the hidden child alone makes the any-true rule
            // hide.
            var monitor = new AggregateHideBehaviorMonitor(eventAggregator, "Any", AggregateHideBehavior.IfAnyTrueHide, new IHideBehaviorMonitor[] { null, hiddenChild });

            Assert.True(monitor.IsHidden);
        }
    }
}
