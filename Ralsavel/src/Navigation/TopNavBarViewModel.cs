/*
 * Top navigation bar view model that wires the event aggregator to the shared TopNavBarMap
 * singleton.
 */
using Belrador.Common.Modules.Navigation.TopNavBar.ViewModels;
using Prism.Events;

namespace Ralsavel.Navigation
{
    public class TopNavBarViewModel : TopNavBarViewModelBase<Infrastructure.Enums.Views>
    {
        internal TopNavBarViewModel(IEventAggregator eventAggregator) 
            : base(eventAggregator, TopNavBarMap.Instance)
        {
        }
    }
}
