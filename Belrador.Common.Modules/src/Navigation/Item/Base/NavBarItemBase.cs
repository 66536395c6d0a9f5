using Belrador.MVVM.Models.Base;
using Prism.Events;
using System;

namespace Belrador.Common.Modules.Navigation.Item.Base
{
    /// <summary>
    /// Common base of top and left nav entries, so both can be searched by UniqueId as parents.
    /// </summary>
    public abstract class NavBarItemBase : EventAggregatorBindableBase
    {
        #region Constructors

        protected NavBarItemBase(IEventAggregator eventAggregator, Guid uniqueId) : base(eventAggregator)
        {
            UniqueId = uniqueId;
        }

        #endregion

        #region Properties

        public Guid UniqueId { get; }

        #endregion
    }
}
