using Belrador.MVVM.Events;
using Belrador.MVVM.Utils.Reflection;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events.Base;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Belrador.SL2.ViewModels.Base
{
    /// <summary>
    /// Builds one item per property of the given interface whose type is exactly TValue and sets
    /// it from TEvent by component name (the property name), optionally only for one board. The
    /// view model's property of that name is notified too, as its getter reads the item.
    /// </summary>
    public abstract class ComponentsViewModelBase<TEvent, TEventArgs, TValue> : BelradorViewModelBase, IDisposable
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : EventArgs, IGenericChangedEventArgs<TValue>, IComponentEventArgs<TValue>, new()
    {
        private readonly Dictionary<string, BindableCalibrationItem<TValue>> _Dictionary = new Dictionary<string, BindableCalibrationItem<TValue>>();
        private readonly Type _InterfaceType;
        private readonly bool _FilterByBoardNumber;
        private readonly byte _BoardNumber;
        private bool _Disposed;

        /// <summary>
        /// Without an event aggregator nothing is registered; GetComponent works only at design time.
        /// </summary>
        public ComponentsViewModelBase() { }

        public ComponentsViewModelBase(IEventAggregator eventAggregator, Type interfaceType, bool filterByBoardNumber, byte boardNumber)
            : base(eventAggregator)
        {
            if (IsDesignTime)
                return;

            Belrador.Common.Functions.Information.IsTypeInterface(interfaceType);

            _InterfaceType = interfaceType;
            _FilterByBoardNumber = filterByBoardNumber;
            _BoardNumber = boardNumber;

            foreach (PropertyInfo prop in _InterfaceType.GetPublicProperties())
                if (prop.PropertyType == typeof(TValue) && !_Dictionary.ContainsKey(prop.Name))
                    _Dictionary.Add(prop.Name, new BindableCalibrationItem<TValue>(EventAggregator, prop.Name));

            EventAggregator?.GetEvent<TEvent>().Subscribe(OnChangeCallBack);
        }

        /// <summary>
        /// An unknown name throws KeyNotFoundException.
        /// </summary>
        protected IComponentValue<TValue> GetComponent([CallerMemberName] string name = "")
        {
            if (IsDesignTime)
                return new BindableCalibrationItem<TValue>(EventAggregator, name);

            return _Dictionary[name];
        }

        protected virtual void OnChangeCallBack(TEventArgs e)
        {
            if (_FilterByBoardNumber && _BoardNumber != e.BoardNumber)
                return;

            if (!_Dictionary.TryGetValue(e.PropertyName, out var item))
                return;
            item.Value = e.Value;
            RaisePropertyChanged(e.PropertyName);
        }

        #region Disposable Support Region
        ~ComponentsViewModelBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed)
                return;

            if (disposing)
            {
                EventAggregator?.GetEvent<TEvent>().Unsubscribe(OnChangeCallBack);
                _Dictionary.Clear();
            }

            _Disposed = true;
        }
        #endregion
    }
}
