/*
 * One view of a method. IsVisible is true only when the current method's extension, received
 * through the shared CurrentMethodChangedSubscriber, matches this item's Extension and the
 * connected navigation button is selected. A change in either one recomputes visibility through
 * SetIsVisible. Until ConnectNavigation supplies a button, IsVisible stays false. The other
 * properties read through to the parameters.
 */
using Belrador.Common.Modules.Method.Models;
using Belrador.Common.Modules.Navigation.Button;
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System.ComponentModel;

namespace Belrador.Common.Modules.Method.ViewItem
{
    public sealed class MethodViewItem<TMethodType, TViewType> : EventAggregatorBindableBase, IMethodViewItem<TMethodType, TViewType>
    {
        /*FIELDS********************************************************************/
        private readonly IMethodViewItemParameters<TMethodType, TViewType> _Parameters;
        private CurrentMethodChangedSubscriber _CurrentMethodChangedSubscriber;
        /// <summary>
        /// Result of the last match. It is kept when a blank extension event arrives, because such
        /// events are ignored.
        /// </summary>
        private bool _IsCurrentMethod;
        private bool _IsVisible;
        private INavButton _NavButton;

        public MethodViewItem(IEventAggregator eventAggregator, INotifyPropertyChanged viewModel, IMethodViewItemParameters<TMethodType, TViewType> parameters, CurrentMethodChangedSubscriber currentMethodChangedSubscriber) : base(eventAggregator)
        {
            ViewModel = viewModel;
            _Parameters = parameters;
            SetCurrentMethodChangedSubscriber(currentMethodChangedSubscriber);
        }

        /*PROPERTIES****************************************************************/
        public string Extension { get => _Parameters.Extension; }
        public bool IsVisible { get => _IsVisible; private set => SetProperty(ref _IsVisible, value); }
        public TMethodType MethodType { get => _Parameters.MethodType; }
        public INotifyPropertyChanged ViewModel { get; }
        public string NavButtonHeader { get => _Parameters.NavButtonHeader; }
        public string TemplateName { get => _Parameters.TemplateName; }
        public string ViewTitle { get => _Parameters.ViewTitle; }
        public TViewType ViewType { get => _Parameters.ViewType; }
        public bool IsDefault { get => _Parameters.IsDefault; }
        public int Index { get => _Parameters.Index; }

        /*METHODS*******************************************************************/
        public void ConnectNavigation(INavButton navButton)
        {
            // Visibility is not recomputed here; it changes on the next IsSelected change or
            // current-method event.
            _NavButton = navButton;
            _NavButton.PropertyChanged += _NavButton_PropertyChanged;
        }

        private void SetCurrentMethodChangedSubscriber(CurrentMethodChangedSubscriber currentMethodChangedSubscriber)
        {
            _CurrentMethodChangedSubscriber = currentMethodChangedSubscriber;
            // Several view items attach to this same subscriber instance, so one published change
            // updates every view of the method.
            _CurrentMethodChangedSubscriber.CurrentMethodChanged += OnCurrentMethodChanged;
        }

        private void _NavButton_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(INavButton.IsSelected)) SetIsVisible();
        }

        private void OnCurrentMethodChanged(object sender, string e)
        {
            if (string.IsNullOrWhiteSpace(e)) return;
            // Matching ignores case, using ToUpper in the current culture. Example: Extension abc
            // and event ABC give true.
            _IsCurrentMethod = (e.ToUpper() == Extension.ToUpper());
            SetIsVisible();
        }

        private void SetIsVisible()
        {
            if (_NavButton == null) return;
            // Example: a matching extension with an unselected button gives false; with both true
            // it gives true.
            IsVisible = _IsCurrentMethod && _NavButton.IsSelected;
        }
    }
}
