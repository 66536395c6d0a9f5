/*
 * Groups four TemperatureZoneSafetyViewModel instances, one per temperature zone, and releases
 * them together. The internal constructor builds all four from the injected event aggregator, each
 * with its own zone name. The parameterless constructor builds none of them. Dispose releases
 * whichever zones exist, once.
 */
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.ViewModels;
using Prism.Events;
using System;

namespace Ralsavel.Modules.Temperatures
{
    public class TemperaturesSafetyViewModel : BelradorViewModelBase, IDisposable
    {
        /// <summary>
        /// The parameterless constructor creates no zones, so all four properties stay null and
        /// Dispose relies on the null-conditional calls.
        /// </summary>
        public TemperaturesSafetyViewModel()
        {
            if (IsDesignTime) { }
        }
        internal TemperaturesSafetyViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            if (IsDesignTime) return;
            Initialize();
        }


        public TemperatureZoneSafetyViewModel RotaryValveSafety { get; private set; }
        public TemperatureZoneSafetyViewModel MiniCanHeaterSafety { get; private set; }
        public TemperatureZoneSafetyViewModel TransferLineSafety { get; private set; }
        public TemperatureZoneSafetyViewModel CryofocuserSafety { get; private set; }




        /// <summary>
        /// Each zone gets the shared EventAggregator and a name string; the mini can heater zone is
        /// passed "Sample" rather than a name matching its property.
        /// </summary>
        private void Initialize()
        {
            RotaryValveSafety = new TemperatureZoneSafetyViewModel(EventAggregator, "RotaryValve");
            MiniCanHeaterSafety = new TemperatureZoneSafetyViewModel(EventAggregator, "Sample");
            TransferLineSafety = new TemperatureZoneSafetyViewModel(EventAggregator, "TransferLine");
            CryofocuserSafety = new TemperatureZoneSafetyViewModel(EventAggregator, "Cryofocuser");
        }

        #region IDisposable Support

        private bool _Disposed = false; // To detect redundant calls

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path releases the zones, and _Disposed turns later calls into no-ops.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed) return;

            if (disposing)
            {
                CryofocuserSafety?.Dispose();
                MiniCanHeaterSafety?.Dispose();
                RotaryValveSafety?.Dispose();
                TransferLineSafety?.Dispose();
            }

            _Disposed = true;

        }
        #endregion
    }
}
