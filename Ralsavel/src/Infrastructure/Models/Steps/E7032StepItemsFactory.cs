/*
 * Builds the fixed, ordered list of step items for a sample cycle: idle, GC wait, cryofocuser
 * cooling, internal standard and sample flush-and-transfer pairs, injection and inlet flushing.
 */
using Belrador.Common.Modules.StepStatus.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ralsavel.Infrastructure.Models.Steps
{
    static class E7032StepItemsFactory
    {
        internal static IEnumerable<StepItem> Create()
        {
            // The post-increment numbers items from 0, so Idle is 0 and Flushing Inlets is 8.
            // Inserting an item shifts every later id.
            var id = 0;
            return new ObservableCollection<StepItem>
                    {
                        new StepItem(id++, "Idle"),
                        new StepItem(id++, "Waiting for GC Ready"),
                        new StepItem(id++, "Cooling Cryofocuser"),
                        new StepItem(id++, "Flushing Loop w/ Int. Std."),
                        new StepItem(id++, "Int. Std. Transfer"),
                        new StepItem(id++, "Flushing Loop w/ Sample"),
                        new StepItem(id++, "Sample Transfer"),
                        new StepItem(id++, "Inject/Start GC"),
                        new StepItem(id++, "Flushing Inlets")
                    };
        }
    }
}
