/*
 * Tracks whether the instruments on one filtered channel are communicating, reacting to
 * IMSCommunicationEvent messages through the sub-view-model base.
 */
using Belrador.IMS.Events;
using Belrador.IMS.Interfaces;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace Belrador.IMS.ViewModels
{
    /// <summary> Allows a window to know when the instruments are communicating </summary>
    public sealed class IMSCommunicationViewModel :
        SubViewModelBase<IMSCommunicationEvent, IMSCommunicationEventArgs>, IIMSCommunication
    {
        #region Fields

        private string _Filter;
        private bool _IsCommunicating;

        #endregion

        #region Constructor

        /// <summary>
        /// Passes keepAlive: true to the base. The filter is fixed for the life of the object.
        /// </summary>
        public IMSCommunicationViewModel(IEventAggregator eventAggregator, string filter)
            : base(eventAggregator, keepAlive: true)
        {
            _Filter = filter;
        }

        #endregion

        #region Properties

        public bool IsCommunicating
        {
            get => _IsCommunicating;
            private set => SetProperty(ref _IsCommunicating, value);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Events whose filter is null or empty, or does not equal this instance's filter by exact
        /// case-sensitive comparison, are ignored. If this instance's filter is null, no event ever
        /// matches. Only matching events change IsCommunicating, whose setter is private.
        /// </summary>
        protected override void OnChangeCallBack(IMSCommunicationEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Filter) ||
                e.Filter != _Filter) return;

            IsCommunicating = e.Value;
        }

        #endregion
    }
}
