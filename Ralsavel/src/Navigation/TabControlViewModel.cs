/*
 * Tab control view model that pairs the shared tab-item map singleton with the view models from
 * the ViewModelMap its creator supplies.
 */
using Belrador.Common.Modules.TabControl.ViewModels;
using Prism.Events;

namespace Ralsavel.Navigation
{
    public class TabControlViewModel : TabControlViewModelBase<Infrastructure.Enums.Views>
    {
        internal TabControlViewModel(IEventAggregator eventAggregator, ViewModelMap viewModelMap)
            : base(eventAggregator, TabItemViewMap.Instance, viewModelMap)
        {
        }
    }
}
