/*
 * Exposes the child entries of a container entry, such as LeftNavBarItemContainer.
 */
using System.Collections.Generic;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base
{
    public interface ILeftNavHasChildren
    {
        bool HasChildren { get; }

        IEnumerable<LeftNavBarItemBase> Collection { get; }
    }
}
