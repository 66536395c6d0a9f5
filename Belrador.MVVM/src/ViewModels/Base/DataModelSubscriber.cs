using Belrador.MVVM.Events;
using Belrador.MVVM.Interfaces;
using Prism.Events;

namespace Belrador.MVVM.ViewModels.Base
{
    /// <summary>
    /// Follows a model published by a DataModelPublisher: each event's Sender (or Value) is the
    /// model, kept as DataModel, and the event's property name is raised as PropertyChanged.
    /// DataModel is null until the first event unless a model is given to the constructor.
    /// </summary>
    public abstract class DataModelSubscriber<TModel, TEvent, TEventArgs, TValue> : SubViewModelBase<TEvent, TEventArgs>
        where TModel : class, IShallowCloneable<TModel>
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : GenericChangedEventArgs<TValue>, new()
    {
        #region Fields

        private TModel _DataModel;

        #endregion

        #region Constructors

        protected DataModelSubscriber() : base(null)
        {
        }

        protected DataModelSubscriber(IEventAggregator eventAggregator, bool keepAlive) : base(eventAggregator, keepAlive)
        {
        }

        protected DataModelSubscriber(IEventAggregator eventAggregator, TModel initialModel, bool keepAlive) : base(eventAggregator, keepAlive)
        {
            _DataModel = _DataModel ?? initialModel;
        }

        #endregion

        #region Properties

        protected TModel DataModel => _DataModel;

        #endregion

        #region Methods

        public TModel ShallowCloneOfUnderLyingModel() => DataModel.ShallowClone();

        /// <summary>
        /// Events that carry no model of this type are ignored.
        /// </summary>
        protected override void OnChangeCallBack(TEventArgs e)
        {
            TModel model = e.Sender as TModel ?? e.Value as TModel;
            if (model == null)
                return;

            _DataModel = model;
            RaisePropertyChanged(e.PropertyName);
        }

        #endregion
    }
}
