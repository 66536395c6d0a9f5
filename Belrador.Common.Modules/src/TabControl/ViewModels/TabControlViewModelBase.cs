using Belrador.Common.Modules.Navigation.Events;
using Belrador.Common.Modules.Navigation.Maps;
using Belrador.Common.Modules.Navigation.TabControl.Item;
using Belrador.Common.Modules.Navigation.TabControl.Map;
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Modules.TabControl.ViewModels
{
    /// <summary>
    /// The tabs of the mapped views, each with the view model the view model map holds for it.
    /// The tab of the view a nav button selects becomes the selected tab.
    /// </summary>
    public abstract class TabControlViewModelBase<TView> : EventAggregatorBindableBase
    {
        #region Fields

        private TabItem<TView> _SelectedItem;

        #endregion

        #region Constructors

        protected TabControlViewModelBase(IEventAggregator eventAggregator, TabItemViewMapBase<TView> tabItemViewMap, ViewModelMapBase<TView> viewModelMap) : base(eventAggregator)
        {
            Collection = tabItemViewMap.Select(q => new TabItem<TView>(q, viewModelMap[q])).ToList();

            EventAggregator?.GetEvent<ViewSelectedEvent<TView>>().Subscribe(OnViewSelected, true);
        }

        #endregion

        #region Properties

        public List<TabItem<TView>> Collection { get; }

        /// <summary>
        /// Null until a view with a tab is selected; the selected tab has IsSelected set.
        /// </summary>
        public TabItem<TView> SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                if (_SelectedItem != null) _SelectedItem.IsSelected = false;
                SetProperty(ref _SelectedItem, value);
                if (_SelectedItem != null) _SelectedItem.IsSelected = true;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A view without a tab, such as one shown inside another view, leaves the selection.
        /// </summary>
        private void OnViewSelected(TView view)
        {
            var tab = Collection.FirstOrDefault(q => EqualityComparer<TView>.Default.Equals(q.View, view));
            if (tab != null) SelectedItem = tab;
        }

        #endregion
    }
}
