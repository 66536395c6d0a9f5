/*
 * Exposes the kind of a left nav entry; LeftNavBarItemBase implements it.
 */
using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base
{
    public interface ILeftNavBarItem
    {
        LeftNavItemType LeftNavItemType { get; }
    }
}
