using Belrador.MVVM.Events;
using Belrador.MVVM.Utils.Reflection;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Reflection;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// Publishes a model on TEvent: each argument carries a property's name and value, with the
    /// model as Sender, so a DataModelSubscriber can follow the model. Once
    /// EnableOnPropertyChangedRebroadcast has been called, each change of the model is published
    /// and raised again as this publisher's own PropertyChanged. Without an event aggregator
    /// nothing is published.
    /// </summary>
    public abstract class DataModelPublisher<TModel, TEvent, TEventArgs, TValue> : EventAggregatorBindableBase, IDisposable
        where TModel : class, INotifyPropertyChanged
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : GenericChangedEventArgs<TValue>, new()
    {
        #region Fields

        private bool _IsRebroadcastEnabled;
        private TModel _Model;

        #endregion

        #region Constructors

        protected DataModelPublisher(IEventAggregator eventAggregator) : base(eventAggregator)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Stops following the previous model, follows this one and publishes all its values.
        /// </summary>
        public void StartPublishing(TModel model)
        {
            StopPublishing();

            if (model == null)
                return;

            _Model = model;
            _Model.PropertyChanged += Model_PropertyChanged;
            RepublishAll();
        }

        public void StopPublishing()
        {
            TModel model = _Model;
            _Model = null;

            if (model != null)
                model.PropertyChanged -= Model_PropertyChanged;
        }

        /// <summary>
        /// Publishes every public property of the model again; does nothing without a model.
        /// </summary>
        public void RepublishAll()
        {
            TModel model = _Model;
            if (model == null)
                return;

            foreach (PropertyInfo property in typeof(TModel).GetPublicProperties())
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0)
                    Publish(model, property.Name, property.GetValue(model));
            }
        }

        public void Dispose()
        {
            StopPublishing();
        }

        protected void EnableOnPropertyChangedRebroadcast()
        {
            _IsRebroadcastEnabled = true;
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            TModel model = sender as TModel;
            if (!_IsRebroadcastEnabled || model == null)
                return;

            PropertyInfo property = string.IsNullOrEmpty(e.PropertyName) ? null : typeof(TModel).GetProperty(e.PropertyName);
            object value = property != null && property.CanRead && property.GetIndexParameters().Length == 0
                ? property.GetValue(model)
                : model;

            Publish(model, e.PropertyName, value);
            RaisePropertyChanged(e.PropertyName);
        }

        private void Publish(TModel model, string propertyName, object value)
        {
            TEventArgs args = new TEventArgs();
            args.Set(value is TValue typed ? typed : default(TValue), propertyName, model);
            EventAggregator?.GetEvent<TEvent>().Publish(args);
        }

        #endregion
    }
}
