using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Prism.Events;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer
{
    /// <summary>
    /// A left nav entry that holds other entries, such as a FILE menu; the children keep their
    /// own navigation parents.
    /// </summary>
    public class LeftNavBarItemContainer : LeftNavBarItemBase, ILeftNavHasChildren
    {
        #region Constructors

        public LeftNavBarItemContainer(IEventAggregator eventAggregator, ILeftNavBarItemParameters parameters, IEnumerable<LeftNavBarItemBase> children)
            : base(eventAggregator, parameters)
        {
            Collection = children.OrderBy(q => q.Index).ToList();
        }

        #endregion

        #region Properties

        public bool HasChildren => Collection.Any();

        public IEnumerable<LeftNavBarItemBase> Collection { get; }

        #endregion

        #region Methods

        public override void Refresh()
        {
            base.Refresh();

            foreach (var child in Collection)
                child.Refresh();
        }

        #endregion
    }
}
