/*
 * Creates the navigation maps and view models through the Build overrides of
 * NavigationBuilderBase, then initialises them in Finish. The overrides share results through
 * fields and properties, so their call order matters: the process map must come before the
 * view-model map, both before the left map, and the top bar view model before the left bar view
 * model. Finish refreshes the bars, the instrument and the configuration view, selects the default
 * button, and applies idle setpoints last.
 */
using Ralsavel.Infrastructure.Enums;
using Ralsavel.Models;
using Ralsavel.Models.Instruments;
using Belrador.Common.Modules.Navigation.Builder;
using Prism.Events;
using Ralsavel.Modules.Configuration;

namespace Ralsavel.Navigation
{
    internal class NavigationBuilder : NavigationBuilderBase
    {
        private readonly Core _Core;
        private readonly Instrument _Instrument;
        private readonly IEventAggregator _EventAggregator;

        internal NavigationBuilder(IEventAggregator eventAggregator, Instrument instrument, Core core)
        {
            _EventAggregator = eventAggregator;
            _Instrument = instrument;
            _Core = core;
        }

        private LeftNavBarMap _LeftNavBarMap;
        private ProcessMap _ProcessMap;
        private ViewModelMap _ViewModelMap;

        internal LeftNavBarViewModel LeftNavBarViewModel { get; private set; }
        internal TabControlViewModel TabControlViewModel { get; private set; }
        internal TopNavBarViewModel TopNavBarViewModel { get; private set; }

        protected override void BuildLeftNavBarMap()
        {
            // Reads _ProcessMap and _ViewModelMap, which are still null unless their builders have
            // already run.
            _LeftNavBarMap = new LeftNavBarMap(_ProcessMap, _ViewModelMap, _Core.ClearErrorCommand);
        }

        protected override void BuildLeftNavBarViewModel()
        {
            // Reads TopNavBarViewModel.Collection, so this throws NullReferenceException if
            // BuildTopNavBarViewModel has not run yet.
            LeftNavBarViewModel = new LeftNavBarViewModel(_EventAggregator, _LeftNavBarMap, TopNavBarViewModel.Collection);
        }

        protected override void BuildProcessMap()
        {
            _ProcessMap = new ProcessMap(_EventAggregator, _Core);
        }

        protected override void BuildTabControlViewModel()
        {
            TabControlViewModel = new TabControlViewModel(_EventAggregator, _ViewModelMap);
        }

        protected override void BuildTopNavBarViewModel()
        {
            TopNavBarViewModel = new TopNavBarViewModel(_EventAggregator);
        }

        protected override void BuildViewModelMap()
        {
            // Needs _ProcessMap, so BuildProcessMap must run first.
            _ViewModelMap = new ViewModelMap(_EventAggregator, _Instrument, _Core, _ProcessMap);
        }

        protected override void Finish()
        {
            TopNavBarViewModel.Refresh();
            LeftNavBarViewModel.Refresh();

            _Instrument.Refresh();
            _ViewModelMap.GetViewModel<ConfigurationViewModel>(Views.Configuration).Refresh();

            // The default button is selected only after both bars have refreshed.
            TopNavBarViewModel.SelectDefaultSelectedButton();

            _Core.IdleSetpoints();
        }
    }
}
