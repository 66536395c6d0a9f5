/*
 * A top nav button whose text, view and flags are read from its registered parameters. A change of
 * IsSelected notifies listeners, such as the left nav entries that follow this button. Selecting a
 * button that has a view also publishes ViewSelectedEvent with that view.
 */
using Belrador.Common.Modules.Navigation.Button;
using Belrador.Common.Modules.Navigation.Events;
using Belrador.Common.Modules.Navigation.Item.Base;
using Belrador.Common.Modules.Navigation.TopNavBar.Map;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.TopNavBar.Button
{
    /// <summary>
    /// A top nav button; selecting a button that has a view shows that view.
    /// </summary>
    public class TopNavButton<TView> : NavBarItemBase, INavButton
    {
        #region Fields

        /// <summary>
        /// Properties read through to this on each access, so Refresh shows the current parameter
        /// values.
        /// </summary>
        private readonly TopNavButtonParameters<TView> _Parameters;

        private bool _IsSelected;

        #endregion

        #region Constructors

        public TopNavButton(IEventAggregator eventAggregator, TopNavButtonParameters<TView> parameters)
            : base(eventAggregator, parameters.UniqueId)
        {
            _Parameters = parameters;
        }

        #endregion

        #region Properties

        public string Header => _Parameters.Header;

        public string HeaderLine2 => _Parameters.HeaderLine2;

        public bool HasView => _Parameters.HasView;

        public TView View => _Parameters.View;

        public bool IsDefaultSelected => _Parameters.IsDefaultSelected;

        public bool IsRightAligned => _Parameters.IsRightAligned;

        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                // Publishes only when IsSelected turns from false to true on a button with a view;
                // deselecting publishes nothing. SetProperty raises PropertyChanged first, so
                // entries that follow this button update their visibility before the view is
                // published.
                if (SetProperty(ref _IsSelected, value) && value && HasView)
                    EventAggregator?.GetEvent<ViewSelectedEvent<TView>>().Publish(View);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Tells bindings to read every property again.
        /// </summary>
        internal void Refresh() => RaisePropertyChanged(string.Empty);

        #endregion
    }
}
