using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using System;
using System.Collections.Generic;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base
{
    /// <summary>
    /// Describes one left nav entry before it is created: the entry is visible while one of the
    /// nav buttons named in NavigationParentIds is selected.
    /// </summary>
    public interface ILeftNavBarItemParameters
    {
        Guid UniqueId { get; }

        LeftNavItemType LeftNavItemType { get; }

        int Index { get; }

        string HeaderLine1 { get; }

        IEnumerable<Guid> NavigationParentIds { get; }
    }
}
