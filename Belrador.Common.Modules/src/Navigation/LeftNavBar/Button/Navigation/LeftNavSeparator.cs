using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Button.Navigation
{
    /// <summary>
    /// A line between the commands of a menu.
    /// </summary>
    public class LeftNavSeparator : LeftNavBarItemBase
    {
        public LeftNavSeparator(IEventAggregator eventAggregator, ILeftNavBarItemParameters parameters)
            : base(eventAggregator, parameters)
        {
        }
    }
}
