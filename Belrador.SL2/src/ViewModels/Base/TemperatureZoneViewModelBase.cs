/*
 * Keeps one TemperatureZoneItem for each temperature-zone property of a given interface, keyed by
 * property name, and keeps these items current from ten event aggregator messages. The constructor
 * stores the interface and the optional board filter. SubscribeToEvents then builds the dictionary
 * by reflection and, if an aggregator exists, subscribes the handlers. When filtering is on, each
 * handler drops messages from other boards; it then writes its field into the item named by
 * e.PropertyName. The fields are the thermocouple value, setpoint, gain, zero, heater max, heater
 * power, safety trip, setpoint alias, alias enable and display name. Derived properties reach
 * items through GetComponent via the caller's name, and Dispose clears the dictionary before
 * unsubscribing.
 */
using Belrador.MVVM.Utils.Reflection;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Belrador.SLX.Events;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Belrador.SL2.ViewModels.Base
{
    public abstract class TemperatureZoneViewModelBase : BelradorViewModelBase, IDisposable
    {
        private readonly byte _BoardNumber;
        /// <summary>
        /// Filled once in GenerateDictionary and only read after that, until UnsubscribeFromEvents
        /// clears it. It stays null for instances built at design time or through the parameterless
        /// constructor.
        /// </summary>
        private readonly Dictionary<string, TemperatureZoneItem> _Dictionary;
        private readonly bool _FilterByBoardNumber;
        private readonly Type _InterfaceType;
        private bool _Disposed;
        
        public TemperatureZoneViewModelBase() {
            if(IsDesignTime)
            {
                
            }
        }

        /// <summary>
        /// At design time the constructor returns early, so the dictionary stays null and nothing
        /// is subscribed. GetComponent and SetDisplayName check IsDesignTime before touching the
        /// dictionary.
        /// </summary>
        public TemperatureZoneViewModelBase(IEventAggregator eventAggregator, Type interfaceType, bool filterByBoardNumber = false, byte boardNumber = 0)
            : base(eventAggregator)
        {
            #region DesignTime
            if (IsDesignTime)
                return;
            #endregion

            Belrador.Common.Functions.Information.IsTypeInterface(interfaceType);

            _InterfaceType = interfaceType;
            _FilterByBoardNumber = filterByBoardNumber;
            _BoardNumber = boardNumber;

            _Dictionary = new Dictionary<string, TemperatureZoneItem>();

            SubscribeToEvents();
        }

        /// <summary>
        /// Returns the dictionary's live Values view, not a copy, so clearing the dictionary on
        /// dispose also empties what callers enumerate.
        /// </summary>
        protected IEnumerable<Belrador.SL2.Interfaces.ITemperatureZone<double>> GetComponents()
        {
            return _Dictionary.Values;
        }

        /// <summary>
        /// Because of CallerMemberName, a getter named ZoneA that calls GetComponent() looks up
        /// "ZoneA", the key GenerateDictionary used. Read-only zone properties are stored as the
        /// same TemperatureZoneItem type and are returned here as ITemperatureZone&lt;double&gt;.
        /// </summary>
        protected Belrador.SL2.Interfaces.ITemperatureZone<double> GetComponent([CallerMemberName]string name = "")
        {
            string key = name;

            // Design-time items are built fresh on each call, with the same arguments
            // GenerateDictionary uses, and are never stored.
            if (IsDesignTime)
                return new TemperatureZoneItem(EventAggregator, key, 1);

            // An unknown name throws KeyNotFoundException with the key in the message, instead of
            // returning null.
            if (_Dictionary.ContainsKey(key))
                return _Dictionary[key];
            else
                throw new KeyNotFoundException(string.Format("Key {0} was not found in the dictionary", key));
        }

        ///<summary>Sets a display name</summary>
        ///<param name="propertyName">Name of a property in the instance</param>
        ///<param name="displayName">User friendly name</param>
        public void SetDisplayName(string propertyName, string displayName)
        {
            // Outside design time, a name with no entry throws KeyNotFoundException. On success,
            // this updates the same DisplayName that DisplayNameEvent messages write, so whichever
            // comes last wins.
            string key = propertyName;
            
            if (IsDesignTime)
                return;

            if (_Dictionary.ContainsKey(key))
                _Dictionary[key].DisplayName.SetValue(displayName);
            else
                throw new KeyNotFoundException(string.Format("Key {0} was not found in the dictionary", key));
        }

        protected virtual void OnHeaterChangeCallBack(HeaterEventArgs e)
        {
            // Example: with filtering on and _BoardNumber 1, a message with BoardNumber 0 returns
            // here, while with filtering off every board's message passes. All ten handlers use
            // this same check.
            if (_FilterByBoardNumber && _BoardNumber != e.BoardNumber)
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].Setpoint = e.Value;
        }

        private void GenerateDictionary()
        {
            // Order by declaring type
            PropertyInfo[] props = _InterfaceType.GetPublicProperties().OrderBy(x => x.DeclaringType.FullName).ToArray();

            // Sorting by the declaring type's full name fixes the visiting order. When two
            // declaring types expose the same property name, the one whose type name sorts first
            // is kept, and later ones are skipped by the ContainsKey check below.
            foreach (PropertyInfo prop in props)
            {
                // Add property if it is a type of ITemperatureZone
                if (prop.PropertyType == typeof(ITemperatureZone<double>) || prop.PropertyType == typeof(ITemperatureZoneReadOnly<double>))
                {
                    // Both ITemperatureZone<double> and ITemperatureZoneReadOnly<double>
                    // properties get a full TemperatureZoneItem, so the read-only distinction is
                    // not kept in the dictionary.
                    TemperatureZoneItem item = new TemperatureZoneItem(EventAggregator, prop.Name, 1);

                    if (!_Dictionary.ContainsKey(prop.Name))
                        _Dictionary.Add(prop.Name, item);
                }
            }
        }

        private void OnGainChangeCallBack(GainEventArgs e)
        {
            if (_FilterByBoardNumber && _BoardNumber != e.BoardNumber)
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].Gain.SetValue(e.Value);
        }

        private void OnHeaterMaxChangeCallBack(HeaterMaxEventArgs e)
        {
            if (_FilterByBoardNumber && _BoardNumber != e.BoardNumber)
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].HeaterMax = e.Value;
        }

        private void OnHeaterPowerChangeCallBack(HeaterPowerEventArgs e)
        {
            if (_FilterByBoardNumber && _BoardNumber != e.BoardNumber)
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].HeaterPower = e.Value;
        }

        private void OnSafetyCallBack(SafetyEventArgs e)
        {
            if (_FilterByBoardNumber && _BoardNumber != e.BoardNumber)
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].IsSafetyTripped = e.Value;
        }

        private void OnSetpointAliasChangeCallBack(SetpointAliasEventArgs e)
        {
            if (_FilterByBoardNumber && _BoardNumber != e.BoardNumber)
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].SetpointAlias = e.Value;
        }

        private void OnSetpointAliasEnableChangeCallBack(SetpointAliasEnabledEventArgs e)
        {
            if (_FilterByBoardNumber && _BoardNumber != e.BoardNumber)
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].IsSetpointAliasEnabled = e.Value;
        }

        private void OnThermoCoupleChangeCallBack(ThermoCoupleEventArgs e)
        {
            if (_FilterByBoardNumber && _BoardNumber != e.BoardNumber)
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].Value = e.Value;
        }

        private void OnZeroChangeCallBack(ZeroEventArgs e)
        {
            if (_FilterByBoardNumber && _BoardNumber != e.BoardNumber)
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].Zero.SetValue(e.Value);
        }      

        private void OnDisplayNameChangeCallBack(DisplayNameEventArgs e)
        {
            if (_FilterByBoardNumber && _BoardNumber != e.BoardNumber)
                return;

            if (_Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].DisplayName.SetValue(e.Value);
        }

        private void SubscribeToEvents()
        {
            // The dictionary is built before the null check, so GetComponent works even when no
            // aggregator was supplied; only the subscriptions are skipped.
            GenerateDictionary();

            if (EventAggregator == null)
                return;

            EventAggregator.GetEvent<ThermoCoupleEvent>().Subscribe(OnThermoCoupleChangeCallBack);
            EventAggregator.GetEvent<HeaterEvent>().Subscribe(OnHeaterChangeCallBack);
            EventAggregator.GetEvent<GainEvent>().Subscribe(OnGainChangeCallBack);
            EventAggregator.GetEvent<ZeroEvent>().Subscribe(OnZeroChangeCallBack);
            EventAggregator.GetEvent<HeaterMaxEvent>().Subscribe(OnHeaterMaxChangeCallBack);
            EventAggregator.GetEvent<HeaterPowerEvent>().Subscribe(OnHeaterPowerChangeCallBack);
            EventAggregator.GetEvent<SafetyEvent>().Subscribe(OnSafetyCallBack);
            EventAggregator.GetEvent<SetpointAliasEvent>().Subscribe(OnSetpointAliasChangeCallBack);
            EventAggregator.GetEvent<SetpointAliasEnabledEvent>().Subscribe(OnSetpointAliasEnableChangeCallBack);
            EventAggregator.GetEvent<DisplayNameEvent>().Subscribe(OnDisplayNameChangeCallBack);
        }

        private void UnsubscribeFromEvents()
        {
            // Because the dictionary is cleared first, handlers still registered until the
            // Unsubscribe calls below find no entries and do nothing.
            _Dictionary?.Clear();

            if (EventAggregator == null)
                return;

            EventAggregator.GetEvent<ThermoCoupleEvent>().Unsubscribe(OnThermoCoupleChangeCallBack);
            EventAggregator.GetEvent<HeaterEvent>().Unsubscribe(OnHeaterChangeCallBack);
            EventAggregator.GetEvent<GainEvent>().Unsubscribe(OnGainChangeCallBack);
            EventAggregator.GetEvent<ZeroEvent>().Unsubscribe(OnZeroChangeCallBack);
            EventAggregator.GetEvent<HeaterMaxEvent>().Unsubscribe(OnHeaterMaxChangeCallBack);
            EventAggregator.GetEvent<HeaterPowerEvent>().Unsubscribe(OnHeaterPowerChangeCallBack);
            EventAggregator.GetEvent<SafetyEvent>().Unsubscribe(OnSafetyCallBack);
            EventAggregator.GetEvent<SetpointAliasEvent>().Unsubscribe(OnSetpointAliasChangeCallBack);
            EventAggregator.GetEvent<SetpointAliasEnabledEvent>().Unsubscribe(OnSetpointAliasEnableChangeCallBack);
            EventAggregator.GetEvent<DisplayNameEvent>().Unsubscribe(OnDisplayNameChangeCallBack);
        }

        #region Disposable Support Region
        // Disposable Support Structure
        // http://msdn.microsoft.com/en-us/library/b1yfkh5e%28v=vs.90%29.aspx
        // This recommended if and ONLY IF your View, Model, etc. inherits from or uses any class that 
        // implements IDisposable.  See: http://msdn.microsoft.com/en-us/library/fs2xkftw%28v=vs.100%29.aspx
        ~TemperatureZoneViewModelBase()
        {
            // The finalizer passes false, so the dictionary and subscriptions are left untouched
            // from the finalizer.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // _Disposed makes a second Dispose call a no-op.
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
