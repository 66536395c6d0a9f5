/*
 * View model for the tabbed display. It combines the injected diagnostics, pressurize and
 * backflush view models with display and step-status view models that it creates itself.
 * Configuration decides which loop valve control the view treats as active, through two flags. At
 * design time the parameterless constructor fills every child with its own parameterless instance.
 * On disposal only the display view model it created is disposed.
 */
using System;

using Belrador.IMS.Valves;
using Belrador.MVVM.ViewModels.Base;
using Ralsavel.Modules.Backflush;
using Ralsavel.Modules.Configuration;
using Ralsavel.Modules.Diagnostics;
using Ralsavel.Modules.Pressurize;

using Prism.Events;

namespace Ralsavel.Modules.Display
{
    public class TabDisplayViewModel : BelradorViewModelBase, IDisposable
    {
        #region Data

        private readonly IConfigurationModel _Configuration;
        private bool _Disposed = false;

        #endregion Data

        #region Construction

        public TabDisplayViewModel()
        {
            // This runs before the IsDesignTime check, so the parameterless constructor always
            // builds placeholder children, at design time or not.
            InitializeForDesignTime();
            if (IsDesignTime) return;
        }

        public TabDisplayViewModel(
            IEventAggregator eventAggregator,
            IConfigurationModel configuration,
            DiagnosticsViewModel diagnosticsVM,
            PressurizeViewModel pressurizeVM,
            BackflushViewModel backflushVM) : base(eventAggregator)
        {
            // At design time this constructor returns early, so every child and the configuration
            // stay null.
            if (IsDesignTime) return;

            DiagnosticsViewModel = diagnosticsVM;
            PressurizeViewModel = pressurizeVM;
            BackflushViewModel = backflushVM;

            _Configuration = configuration;

            Initialize();
        }

        #endregion Construction

        #region Properties

        public BackflushViewModel BackflushViewModel { get; private set; }

        public DiagnosticsViewModel DiagnosticsViewModel { get; private set; }

        public DisplayViewModel DisplayViewModel { get; private set; }

        public PressurizeViewModel PressurizeViewModel { get; private set; }

        #endregion Properties

        #region Step Status Properties

        public Common.Modules.StepStatus.ViewModels.StepStatusViewModel StepStatusViewModel { get; private set; }

        /// <summary>
        /// Read again on each access from the configured valve type. At most one of the two flags
        /// is true, and both are false for any other valve type.
        /// </summary>
        public bool IsTenPortLoopValve
        {
            get => _Configuration.TwoWayValveType == ValveControllerType.TenPortLoopValve;
        }

        public bool IsEightPortLoopValve
        {
            get => _Configuration.TwoWayValveType == ValveControllerType.EightPortLoopValve;
        }

        #endregion Step Status Properties

        #region Initialization

        private void Initialize()
        {
            // Created here with the same event aggregator and configuration; this is the child
            // that Dispose releases.
            DisplayViewModel = new DisplayViewModel(EventAggregator, _Configuration);

            StepStatusViewModel = new Common.Modules.StepStatus.ViewModels.StepStatusViewModel(EventAggregator);
        }

        private void InitializeForDesignTime()
        {
            DiagnosticsViewModel = new DiagnosticsViewModel();
            DisplayViewModel = new DisplayViewModel();
            StepStatusViewModel = new Common.Modules.StepStatus.ViewModels.StepStatusViewModel();
            PressurizeViewModel = new PressurizeViewModel();
            BackflushViewModel = new BackflushViewModel();
        }

        #endregion Initialization

        #region IDisposable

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
                    // The injected diagnostics, pressurize and backflush view models, and the
                    // step-status view model, are not disposed here.
                    DisplayViewModel?.Dispose();
                }

                // Set after the first call so that any later Dispose call does nothing.
                _Disposed = true;
            }
        }

        #endregion IDisposable
    }
}
