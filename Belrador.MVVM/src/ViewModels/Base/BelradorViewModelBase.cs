using Prism.Events;
using Prism.Mvvm;
using System;
using System.Diagnostics;

namespace Belrador.MVVM.ViewModels.Base
{
    /// <summary>
    /// Bindable base of the view models: the event aggregator they were given (null at design
    /// time or when none is passed) and whether they run inside a XAML designer.
    /// </summary>
    public abstract class BelradorViewModelBase : BindableBase
    {
        #region Fields

        /// <summary>
        /// Worked out once per process from the process name of the designers' host processes,
        /// so it needs no WPF type and is ready inside constructors.
        /// </summary>
        private static readonly Lazy<bool> _IsDesignTime = new Lazy<bool>(() =>
        {
            string name = Process.GetCurrentProcess().ProcessName;
            return name.Equals("XDesProc", StringComparison.OrdinalIgnoreCase)
                || name.Equals("WpfSurface", StringComparison.OrdinalIgnoreCase)
                || name.Equals("devenv", StringComparison.OrdinalIgnoreCase)
                || name.StartsWith("Blend", StringComparison.OrdinalIgnoreCase);
        });

        #endregion

        #region Constructors

        protected BelradorViewModelBase() : this(null)
        {
        }

        protected BelradorViewModelBase(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
        }

        #endregion

        #region Properties

        protected IEventAggregator EventAggregator { get; }

        protected bool IsDesignTime => _IsDesignTime.Value;

        #endregion
    }
}
