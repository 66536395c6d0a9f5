/*
 * Builds the left nav bar's ordered item list from a set of item parameters, links each item to
 * its navigation parents, and groups related buttons. The constructor runs these steps in a fixed
 * order. First, each parameter's factory creates an item, and the items are sorted by Index into
 * Collection. Next, parents are resolved by id against those items, their nested children and the
 * top nav buttons. Last, buttons that share a group id are linked. ConnectMethodViewNavigation
 * later uses NavigationMap to tie method view items to the top-level buttons for their views.
 */
using Belrador.Common.Modules.Method.Maps;
using Belrador.Common.Modules.Navigation.Button;
using Belrador.Common.Modules.Navigation.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.Common.Modules.Navigation.Maps;
using Belrador.Common.Modules.Navigation.TopNavBar.Button;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels
{
    public abstract class LeftNavBarViewModelBase<TView> : EventAggregatorBindableBase, IRefreshable
    {
        #region Properties

        /// <summary>
        /// Holds only top-level items; items nested in a container live in that container's own
        /// Collection.
        /// </summary>
        public List<LeftNavBarItemBase> Collection { get; private set; } = new List<LeftNavBarItemBase>();

        #endregion

        #region Constructors

        public LeftNavBarViewModelBase(IEventAggregator eventAggregator, IEnumerable<ILeftNavBarItemParameters> itemParameters, IEnumerable<TopNavButton<TView>> topNavButtons) : base(eventAggregator)
        {
            // Collection must be filled first, because parent lookup and grouping both read it.
            AddLeftNavBarButtons(itemParameters);
            SetParents(topNavButtons);
            SetButtonGroups();
        }

        #endregion

        #region Methods

        public void Refresh()
            => Collection.ToList().ForEach(q => q.Refresh());

        private void AddLeftNavBarButtons(IEnumerable<ILeftNavBarItemParameters> itemParameters)
        {
            // Null and empty input both throw, so a constructed nav bar always has at least one
            // item.
            if (itemParameters == null) throw new ArgumentNullException("buttons", "Left nav bar map buttons cannot be null");
            if (!itemParameters.Any()) throw new ArgumentException("Left nav bar map buttons cannot be empty", "buttons");

            var buttonList = new List<LeftNavBarItemBase>();

            itemParameters.ToList().ForEach(parameters => 
            {
                // The as cast yields null for a parameter that doesn't implement
                // ILeftNavBarItemFactory, and the call then throws a NullReferenceException.
                buttonList.Add((parameters as ILeftNavBarItemFactory).CreateLeftNavBarItem(EventAggregator));
            });

            // OrderBy is stable: with Index values 3, 1, 1 the items end as 1, 1, 3, and the two
            // 1s keep their input order.
            buttonList.OrderBy(q => q.Index).ToList().ForEach(q => Collection.Add(q));
        }

        private void SetButtonGroups()
        {
            var btnList = new List<LeftNavButtonBase<TView>>();

            // Only the top level and one level of container children are searched, so buttons
            // nested deeper are never grouped.
            foreach (var item in Collection)
            {
                switch (item)
                {
                    case LeftNavButtonBase<TView> btn:
                        if (btn.HasGroup)
                            btnList.Add(btn);                      
                        break;
                    case LeftNavBarItemContainer container:
                        if (container.HasChildren)
                        {
                            foreach (var child in container.Collection)
                            {
                                switch (child)
                                {
                                    case LeftNavButtonBase<TView> btn:
                                        if (btn.HasGroup)
                                            btnList.Add(btn);
                                        break;
                                }
                            }
                        }
                        break;
                }
            }

            // Buttons A and B with group id 1 and C with id 2 make two groups: A and B each
            // receive {A, B}, and C receives {C}, so each button also sees itself.
            var groups = btnList.GroupBy(q => q.GroupId);

            foreach (var group in groups)
            {
                foreach (var item in group)
                {
                    item.SetButtonGroup(group);
                }
            }
        }

        /// <summary>
        /// Parents come from a single level. Matches among top-level items and top buttons win, and
        /// nested children are searched only when that finds nothing. With parent ids {5, 7}, where
        /// 5 is a top button and 7 a nested child, only 5 is returned.
        /// </summary>
        private List<INavButton> GetParents(List<NavBarItemBase> allNavItems, LeftNavBarItemBase leftNavItem)
        {
            var parents = allNavItems
                .Where(q => leftNavItem.NavigationParentIds.Contains(q.UniqueId))?
                .ToList();

            if (parents == null || !parents.Any())
            {
                var children = allNavItems
                    .OfType<ILeftNavHasChildren>()?
                    .Where(q => q.HasChildren)
                    .SelectMany(q => q.Collection)?
                    .ToList();

                if (children == null)
                    throw new Exception($"Cannot set parent of left nav item type {leftNavItem.LeftNavItemType.ToString()} - name: {leftNavItem.HeaderLine1}, parent was not found");

                parents = children
                    .Where(q => leftNavItem.NavigationParentIds.Contains(q.UniqueId))?
                    .Cast<NavBarItemBase>()?
                    .ToList();

                // An item whose parent ids match nothing at either level, including one with no
                // parent ids, throws and so aborts construction.
                if (parents == null || !parents.Any())
                    throw new Exception($"Cannot set parent of left nav item type {leftNavItem.LeftNavItemType.ToString()} - name: {leftNavItem.HeaderLine1}, parent was not found");
            }

            // Every parent must be an INavButton; a single parent of another kind throws for the
            // whole item.
            if (parents.All(q => q is INavButton))
                return parents.Cast<INavButton>().ToList();
            else
                throw new Exception($"One of the parents is not of type INavButton");
        }

        /// <summary>
        /// Each map item gets the button for its ViewType; every view in the map must have an entry
        /// in NavigationMap, or this throws.
        /// </summary>
        public void ConnectMethodViewNavigation<TMethodType>(MethodViewItemMap<TMethodType, TView> methodViewItemMap)
        {
            foreach (var item in methodViewItemMap)
                item.ConnectNavigation(GetNavButton(item.ViewType));
        }

        /// <summary>
        /// Only top-level Collection items are matched, so a button inside a container is never
        /// found. The first match in list order wins, and a match that isn't an INavButton comes
        /// back as null.
        /// </summary>
        private INavButton GetNavButton(TView view)
        {
            if (!NavigationMap<TView>.Instance.ContainsKey(view))
                throw new ArgumentNullException($"No navigation id was found for view {view.ToString()}");

            var navIds = NavigationMap<TView>.Instance[view];

            if (!Collection.Any(q => navIds.Contains(q.UniqueId)))
                throw new ArgumentNullException($"No left nav button was found matching the provided nav id for view {view.ToString()}");
        
            return Collection.First(q => navIds.Contains(q.UniqueId)) as INavButton;
        }

        private void SetParents(IEnumerable<TopNavButton<TView>> topNavButtons)
        {
            // A new list is built, so adding the top buttons doesn't put them into Collection
            // itself.
            var allNavItems = new List<NavBarItemBase>(Collection);

            allNavItems.AddRange(topNavButtons);

            foreach (var leftNavItem in Collection)
            {
                var parents = GetParents(allNavItems, leftNavItem);

                leftNavItem.SetNavigationParents(parents);

                if (leftNavItem is ILeftNavHasChildren hasChildren)
                {
                    foreach (var child in hasChildren.Collection)
                    { 
                        var childParents = allNavItems
                            .Where(q => child.NavigationParentIds.Contains(q.UniqueId))?
                            .ToList();

                        if (childParents == null || !childParents.Any())
                        {
                            var children = allNavItems
                                .OfType<ILeftNavHasChildren>()?
                                .Where(q => q.HasChildren)
                                .SelectMany(q => q.Collection)?
                                .ToList();

                            if (children == null)
                                throw new Exception($"Cannot set parent of left nav item type {child.LeftNavItemType.ToString()} - name: {child.HeaderLine1}, parent was not found");

                            childParents = children
                                .Where(q => child.NavigationParentIds.Contains(q.UniqueId))?
                                .Cast<NavBarItemBase>()?
                                .ToList();

                            if (childParents == null || !childParents.Any())
                                throw new Exception($"Cannot set parent of left nav item type {child.LeftNavItemType.ToString()} - name: {child.HeaderLine1}, parent was not found");
                        }

                        // Unlike top-level items, a child whose parents aren't all INavButton is
                        // left without parents instead of throwing.
                        if (childParents.All(q => q is INavButton))
                            child.SetNavigationParents(childParents.Cast<INavButton>().ToList());
                    }
                }
            }
        }
        #endregion
    }
}
