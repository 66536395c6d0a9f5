/*
 * Creates and registers one process object per process type, all sharing the same event aggregator
 * and core. The map must exist before ViewModelMap, which fetches the pressurize and backflush
 * processes from it by type. Each process is built eagerly in the constructor, so all six exist as
 * soon as the map does.
 */
using Belrador.Common.Modules.Navigation.Maps;
using Ralsavel.Models;
using Ralsavel.Modules.Backflush.Process;
using Ralsavel.Modules.BakeOut;
using Ralsavel.Modules.E7032Process;
using Ralsavel.Modules.IdleSetpoints.Process;
using Ralsavel.Modules.Pressurize.Process;
using Ralsavel.Modules.Sequence.Process;
using Prism.Events;

namespace Ralsavel.Navigation
{
    internal class ProcessMap : ProcessMapBase<Infrastructure.Enums.ProcessTypes>
    {
        internal ProcessMap(IEventAggregator eventAggregator, Core core)
        {
            AddMapItem(Infrastructure.Enums.ProcessTypes.Backflush, new BackflushProcess(eventAggregator, core));
            AddMapItem(Infrastructure.Enums.ProcessTypes.BakeOut, new BakeOutProcess(eventAggregator, core));
            AddMapItem(Infrastructure.Enums.ProcessTypes.E7032Process, new E7032Process(eventAggregator, core));
            AddMapItem(Infrastructure.Enums.ProcessTypes.IdleSetpoints, new IdleSetpointsProcess(eventAggregator, core));
            AddMapItem(Infrastructure.Enums.ProcessTypes.Sequence, new SequenceProcess(eventAggregator, core));
            AddMapItem(Infrastructure.Enums.ProcessTypes.Pressurize, new PressurizeProcess(eventAggregator, core));
        }
    }
}
