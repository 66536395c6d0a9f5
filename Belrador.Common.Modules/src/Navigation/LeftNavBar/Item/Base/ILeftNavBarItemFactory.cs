/*
 * Builds a left nav entry wired to the given event aggregator.
 */
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base
{
    public interface ILeftNavBarItemFactory
    {
        LeftNavBarItemBase CreateLeftNavBarItem(IEventAggregator eventAggregator);
    }
}
