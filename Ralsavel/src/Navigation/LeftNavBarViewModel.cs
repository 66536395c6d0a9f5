/*
 * A left navigation bar view model for this app's Views enum, built from the event aggregator,
 * LeftNavBarMap and top-bar buttons, with all behaviour inherited from LeftNavBarViewModelBase.
 */
using Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels;
using Ralsavel.Infrastructure.Enums;
using Prism.Events;
using Belrador.Common.Modules.Navigation.TopNavBar.Button;
using System.Collections.Generic;

namespace Ralsavel.Navigation
{
    public sealed class LeftNavBarViewModel : LeftNavBarViewModelBase<Views>
    {
        internal LeftNavBarViewModel(IEventAggregator eventAggregator, LeftNavBarMap map, IEnumerable<TopNavButton<Views>> topNavButtons)
            : base(eventAggregator, map, topNavButtons)
        {
        }
    }
}
