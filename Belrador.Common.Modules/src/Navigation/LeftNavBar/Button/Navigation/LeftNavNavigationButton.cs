using Belrador.Common.Modules.Navigation.Events;
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Prism.Events;
using System;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Button.Navigation
{
    /// <summary>
    /// A left nav button that shows a view: while it is visible and selected, its view is the one
    /// shown. When its section is opened and no button of its group is selected, the default
    /// button selects itself.
    /// </summary>
    public class LeftNavNavigationButton<TView> : LeftNavButtonBase<TView>
    {
        #region Constructors

        public LeftNavNavigationButton(IEventAggregator eventAggregator, ILeftNavBarItemParameters parameters, TView view, Guid groupId, string headerLine2, bool isDefaultSelected)
            : base(eventAggregator, parameters, view, groupId)
        {
            HeaderLine2 = headerLine2;
            IsDefaultSelected = isDefaultSelected;
        }

        #endregion

        #region Properties

        public string HeaderLine2 { get; }

        public bool IsDefaultSelected { get; }

        #endregion

        #region Methods

        protected override void OnIsSelectedChanged()
        {
            if (IsSelected && IsVisible) PublishView();
        }

        /// <summary>
        /// Reopening a section shows the view of the button selected there before.
        /// </summary>
        protected override void OnVisibilityUpdated()
        {
            if (!IsVisible) return;

            if (IsSelected)
                PublishView();
            else if (IsDefaultSelected && !IsAnyOfGroupSelected)
                IsSelected = true;
        }

        private void PublishView()
            => EventAggregator?.GetEvent<ViewSelectedEvent<TView>>().Publish(View);

        #endregion
    }
}
