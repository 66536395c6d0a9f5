using Belrador.Common.Modules.Navigation.Button;
using Belrador.Common.Modules.Navigation.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base
{
    /// <summary>
    /// A left nav entry. It is visible while any of its navigation parents is selected, and
    /// follows their IsSelected once SetNavigationParents has been called.
    /// </summary>
    public abstract class LeftNavBarItemBase : NavBarItemBase, ILeftNavBarItem
    {
        #region Fields

        private List<INavButton> _NavigationParents = new List<INavButton>();

        private bool _IsVisible;

        #endregion

        #region Constructors

        protected LeftNavBarItemBase(IEventAggregator eventAggregator, ILeftNavBarItemParameters parameters)
            : base(eventAggregator, parameters.UniqueId)
        {
            LeftNavItemType = parameters.LeftNavItemType;
            Index = parameters.Index;
            HeaderLine1 = parameters.HeaderLine1;
            NavigationParentIds = parameters.NavigationParentIds.ToList();
        }

        #endregion

        #region Properties

        public LeftNavItemType LeftNavItemType { get; }

        public int Index { get; }

        public string HeaderLine1 { get; }

        public IEnumerable<Guid> NavigationParentIds { get; }

        public bool IsVisible
        {
            get { return _IsVisible; }
            private set { SetProperty(ref _IsVisible, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the parents this entry follows and updates its visibility at once.
        /// </summary>
        public void SetNavigationParents(IEnumerable<INavButton> parents)
        {
            _NavigationParents.ForEach(q => q.PropertyChanged -= NavigationParent_PropertyChanged);
            _NavigationParents = parents.ToList();
            _NavigationParents.ForEach(q => q.PropertyChanged += NavigationParent_PropertyChanged);

            UpdateIsVisible();
        }

        public virtual void Refresh() => UpdateIsVisible();

        /// <summary>
        /// Runs after each visibility update caused by a parent; does nothing unless overridden.
        /// </summary>
        protected virtual void OnVisibilityUpdated()
        {
        }

        private void NavigationParent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(INavButton.IsSelected)) UpdateIsVisible();
        }

        private void UpdateIsVisible()
        {
            IsVisible = _NavigationParents.Any(q => q.IsSelected);
            OnVisibilityUpdated();
        }

        #endregion
    }
}
