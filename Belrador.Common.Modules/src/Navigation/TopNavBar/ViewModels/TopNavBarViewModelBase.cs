using Belrador.Common.Modules.Navigation.TopNavBar.Button;
using Belrador.Common.Modules.Navigation.TopNavBar.Map;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Belrador.Common.Modules.Navigation.TopNavBar.ViewModels
{
    /// <summary>
    /// The top nav bar: one button per registration of the map, of which exactly one is
    /// selected once a button has been selected.
    /// </summary>
    public abstract class TopNavBarViewModelBase<TView> : EventAggregatorBindableBase, IRefreshable
    {
        #region Constructors

        protected TopNavBarViewModelBase(IEventAggregator eventAggregator, TopNavBarMapBase<TView> topNavBarMap) : base(eventAggregator)
        {
            Collection = topNavBarMap.Select(q => new TopNavButton<TView>(eventAggregator, q)).ToList();
            Collection.ForEach(q => q.PropertyChanged += Button_PropertyChanged);
        }

        #endregion

        #region Properties

        public List<TopNavButton<TView>> Collection { get; }

        #endregion

        #region Methods

        public void Refresh() => Collection.ForEach(q => q.Refresh());

        /// <summary>
        /// Selects the first button registered as default selected, if any.
        /// </summary>
        public void SelectDefaultSelectedButton()
        {
            var button = Collection.FirstOrDefault(q => q.IsDefaultSelected);
            if (button != null) button.IsSelected = true;
        }

        /// <summary>
        /// The newly selected button is already selected when the others are deselected.
        /// </summary>
        private void Button_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(TopNavButton<TView>.IsSelected)) return;
            if (!(sender is TopNavButton<TView> selected) || !selected.IsSelected) return;

            Collection.Where(q => q != selected).ToList().ForEach(q => q.IsSelected = false);
        }

        #endregion
    }
}
