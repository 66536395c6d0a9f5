/*
 * Keeps one BindableCalibrationItem for each ICalibration<TValue> property of a given interface,
 * keyed by property name, and keeps these items current from event aggregator messages. The
 * constructor records the interface and the optional board filter. It then subscribes to the value
 * event TEvent and to the gain, zero and display-name events, and fills the dictionary by
 * reflection. When filtering is on, each callback drops messages from other boards, then updates
 * the matching item's value, gain, zero or display name. Derived properties fetch their item
 * through GetComponent using the caller's name, and Dispose unsubscribes the handlers and clears
 * the dictionary.
 */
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
using Belrador.SLX.Events;
using System.Runtime.CompilerServices;

namespace Belrador.SL2.ViewModels.Base
{
    ///<summary>This class is made for ViewModel Collections.</summary>
    public abstract class CalibrationItemViewModelBase<TEvent, TEventArgs, TValue> : BelradorViewModelBase, IDisposable
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : PropertyChangedEventArgs, IGenericChangedEventArgs<TValue>, IComponentEventArgs<TValue>, new()
    {
        /// <summary>
        /// Keyed by interface property name, and holding only the entries created in
        /// GenerateDictionary. Every callback checks ContainsKey first, so messages for unknown
        /// names are ignored.
        /// </summary>
        private Dictionary<string, BindableCalibrationItem<TValue>> _Dictionary;        
        private readonly Type _InterfaceType;
        /// <summary>
        /// When true, messages whose BoardNumber differs from _BoardNumber are ignored. When false,
        /// messages from every board are applied.
        /// </summary>
        private readonly bool _FilterByBoardNumber;
        private readonly byte _BoardNumber = 0;
        private bool _Disposed;

        /// <summary>
        /// The parameterless constructor leaves the dictionary null; disposing such an instance
        /// only unsubscribes.
        /// </summary>
        public CalibrationItemViewModelBase() { }

        /// <summary>
        /// At design time the constructor returns before anything is set, so the dictionary stays
        /// null and nothing is subscribed. GetComponent then builds throwaway items instead of
        /// reading the dictionary.
        /// </summary>
        public CalibrationItemViewModelBase(IEventAggregator eventAggregator, Type interfaceType, string id = null, bool filterByBoardNumber = false, byte boardNumber = 0)
            : base(eventAggregator)
        {
            #region DesignTime
            if (IsDesignTime)
                return;
            #endregion

            ID = id;
            
            Belrador.Common.Functions.Information.IsTypeInterface(interfaceType);

            _InterfaceType = interfaceType;
            _FilterByBoardNumber = filterByBoardNumber;
            _BoardNumber = boardNumber;

            _Dictionary = new Dictionary<string, BindableCalibrationItem<TValue>>();

            SubscribeToEvents();
        }


        protected string ID { get; private set; }

       

        /// <summary>
        /// Because of CallerMemberName, a getter named Offset that calls GetComponent() passes
        /// "Offset", which matches the key GenerateDictionary stored for that interface property.
        /// Outside design time, a name with no entry makes the indexer throw KeyNotFoundException.
        /// </summary>
        protected virtual ICalibration<TValue> GetComponent([CallerMemberName]string name = "")
        {
            string key = name;

            if (IsDesignTime)
                return new BindableCalibrationItem<TValue>(EventAggregator, key);

            return _Dictionary[key];
        }

        private void GenerateDictionary()
        {
            // Only properties whose type is exactly ICalibration<TValue> qualify. Add throws
            // ArgumentException if two qualifying properties share a name.
            foreach (PropertyInfo prop in _InterfaceType.GetPublicProperties())
            {
                // Add property if it is a type of ICalibration
                if (prop.PropertyType == typeof(ICalibration<TValue>))
                {
                    _Dictionary.Add(prop.Name, new BindableCalibrationItem<TValue>(EventAggregator, prop.Name));
                }
            }
        }

        protected virtual void OnChangeCallBack(TEventArgs e)
        {
            // Example: with filtering on and _BoardNumber 2, a message for board 3 returns here.
            // With filtering off, the board number is not checked.
            if (_FilterByBoardNumber && _BoardNumber != e.BoardNumber)
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].Value = e.Value;
        }

        private void OnGainChangeCallBack(GainEventArgs e)
        {
            if (_FilterByBoardNumber && _BoardNumber != e.BoardNumber)
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].Gain.SetValue(e.Value);
        }

        private void OnZeroChangeCallBack(ZeroEventArgs e)
        {
            if (_FilterByBoardNumber && _BoardNumber != e.BoardNumber)
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].Zero.SetValue(e.Value);
        }

        private void SubscribeToEvents()
        {
            // The null-conditional calls skip subscribing when no aggregator was given, but the
            // dictionary is still generated afterwards.
            EventAggregator?.GetEvent<TEvent>().Subscribe(OnChangeCallBack);
            EventAggregator?.GetEvent<GainEvent>().Subscribe(OnGainChangeCallBack);
            EventAggregator?.GetEvent<ZeroEvent>().Subscribe(OnZeroChangeCallBack);
            EventAggregator?.GetEvent<DisplayNameEvent>().Subscribe(OnDisplayNameChangeCallBack);

            GenerateDictionary();
        }

        private void OnDisplayNameChangeCallBack(DisplayNameEventArgs e)
        {
            if (_FilterByBoardNumber && _BoardNumber != e.BoardNumber)
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].DisplayName.SetValue(e.Value);
        }

        private void UnsubscribeFromEvents()
        {
            EventAggregator?.GetEvent<TEvent>().Unsubscribe(OnChangeCallBack);
            EventAggregator?.GetEvent<GainEvent>().Unsubscribe(OnGainChangeCallBack);
            EventAggregator?.GetEvent<ZeroEvent>().Unsubscribe(OnZeroChangeCallBack);
            EventAggregator?.GetEvent<DisplayNameEvent>().Unsubscribe(OnDisplayNameChangeCallBack);

            // After clearing, GetComponent calls for any name throw KeyNotFoundException.
            _Dictionary?.Clear();
        }
        #region Disposable Support Region
        // Disposable Support Structure
        // http://msdn.microsoft.com/en-us/library/b1yfkh5e%28v=vs.90%29.aspx
        // This recommended if and ONLY IF your View, Model, etc. inherits from or uses any class that 
        // implements IDisposable.  See: http://msdn.microsoft.com/en-us/library/fs2xkftw%28v=vs.100%29.aspx
        ~CalibrationItemViewModelBase()
        {
            // The finalizer passes false, so no unsubscribing or clearing runs from the finalizer.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // _Disposed turns repeated Dispose calls into no-ops.
            if (_Disposed)
                return;

            if (disposing)
            {
                // Free other managed objects that implement
                // IDisposable only
                UnsubscribeFromEvents();
            }

            _Disposed = true;
        }
        #endregion
    }
}
