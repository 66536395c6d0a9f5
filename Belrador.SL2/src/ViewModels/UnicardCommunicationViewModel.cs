/*
 * Reports whether one board is communicating. UnicardCommunicationEvent messages reach
 * OnChangeCallBack through SubViewModelBase, and IsCommunicating takes e.Value only when
 * e.BoardNumber equals this instance's board.
 */
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Interfaces;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.ViewModels
{
    public class UnicardCommunicationViewModel : SubViewModelBase<UnicardCommunicationEvent, UnicardCommunicationEventArgs>, ICommunication
    {
        private readonly byte _BoardNumber;
        private bool _IsCommunicating;

        /// <summary>
        /// Passes a null aggregator to the base and leaves the board number at 0.
        /// </summary>
        public UnicardCommunicationViewModel()
            : base(null)
        {
            if (IsDesignTime)
                return;

            _BoardNumber = 0;

        }

        public UnicardCommunicationViewModel(IEventAggregator eventAggregator, byte boardNumber)
            : base(eventAggregator)
        {
            if (IsDesignTime)
                return;

            _BoardNumber = boardNumber;
        }

        public bool IsCommunicating

        {
            get { return _IsCommunicating; }
            private set { SetProperty(ref _IsCommunicating, value); }
        }

        /// <summary>
        /// Example: an instance for board 2 ignores a message for board 0. There is no filter flag,
        /// so the board number always has to match.
        /// </summary>
        protected override void OnChangeCallBack(UnicardCommunicationEventArgs e)
        {
            if (e.BoardNumber == _BoardNumber)
                IsCommunicating = e.Value;
        }
    }
}
