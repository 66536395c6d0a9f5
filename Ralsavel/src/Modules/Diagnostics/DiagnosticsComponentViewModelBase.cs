/*
 * Shared base for the diagnostics view models. It keeps the instrument passed to the internal
 * constructor, and every derived command is enabled only while that instrument is communicating.
 * It turns a command parameter into a Boolean and disposes the instrument when the view model is
 * disposed. Derived types must use the internal constructor; the parameterless one leaves the
 * instrument null.
 */
using System;

using Belrador.MVVM.ViewModels.Base;
using Ralsavel.Models.Instruments;

using Prism.Events;

namespace Ralsavel.Modules.Diagnostics
{
    public abstract class DiagnosticsComponentViewModelBase : BelradorViewModelBase, IDisposable
    {
        #region Data

        private readonly Instrument _Instrument;

        #endregion Data

        #region Construction

        public DiagnosticsComponentViewModelBase()
        {
        }

        internal DiagnosticsComponentViewModelBase(IEventAggregator eventAggregator, Instrument instrument) : base(eventAggregator)
        {
            _Instrument = instrument;
        }

        #endregion Construction

        #region Command Delegates

        /// <summary>
        /// Derived classes pass this as the can-execute delegate of each command they build.
        /// </summary>
        internal Boolean CanExecute(Object arg) => _Instrument.IsCommunicating;

        /// <summary>
        /// Boolean.TryParse is case-insensitive and ignores surrounding whitespace, so "True" or "
        /// false " parse. A null argument, or text such as "1" or "on", returns false rather than
        /// throwing.
        /// </summary>
        internal Boolean GetBoolParameter(Object arg)
        {
            if (arg == null) return false;
            if (!Boolean.TryParse(arg.ToString(), out Boolean result)) return false;
            return result;
        }

        #endregion Command Delegates

        #region IDisposable

        private bool _Disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(Boolean disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    // Disposing the view model disposes the instrument it was given, so that
                    // instrument must not be used through this object afterwards.
                    _Instrument?.Dispose();
                }

                // Set after the first call so that any later Dispose call does nothing.
                _Disposed = true;
            }
        }

        #endregion IDisposable
    }
}
