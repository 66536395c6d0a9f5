using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Common.Modules.StepStatus.Models;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ralsavel.Common.Modules.StepStatus.ViewModels
{
    /// <summary>
    /// The step list of the display tab. StepItemsAddedEvent replaces the list; StepChangedEvent
    /// sets the state of the item whose id, as text, equals the event's id, so "1" marks item 1
    /// while "01" or a step name marks nothing.
    /// </summary>
    public class StepStatusViewModel : BelradorViewModelBase
    {
        #region Fields

        private ObservableCollection<StepItem> _StepItems = new ObservableCollection<StepItem>();

        #endregion Fields

        #region Constructors

        public StepStatusViewModel()
        {
        }

        public StepStatusViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            EventAggregator?.GetEvent<StepItemsAddedEvent>().Subscribe(OnStepItemsAdded, true);
            EventAggregator?.GetEvent<StepChangedEvent>().Subscribe(OnStepChanged, true);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// A new list is set rather than the old one changed, because the events arrive on process
        /// threads and only a property change may cross to the view from there.
        /// </summary>
        public ObservableCollection<StepItem> StepItems
        {
            get => _StepItems;
            private set => SetProperty(ref _StepItems, value);
        }

        #endregion Properties

        #region Methods

        private void OnStepChanged(StepChangedEventArgs e)
        {
            var item = StepItems.FirstOrDefault(x => x.Id.ToString() == e.Id);

            if (item != null)
                item.Status = e.Status;
        }

        private void OnStepItemsAdded(StepItemsAddedEventArgs e)
        {
            StepItems = new ObservableCollection<StepItem>(e.StepItems);
        }

        #endregion Methods
    }
}
