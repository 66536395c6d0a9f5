/*
 * Builds the application's main view model. A splash window runs on its own UI thread while
 * start-up work goes on. That work creates directories and files, loads the default configuration
 * and calibration, and wires an instrument and a core together through one shared event
 * aggregator. It then takes the navigation view models from a navigation builder. The steps run in
 * the constructor in a fixed order, and any failure is caught and shown on the splash window
 * instead of being thrown. CleanUp drives the core to idle setpoints, and Dispose releases the
 * status view model.
 */
using Ralsavel.Modules.ApplicationStatus;
using Ralsavel.Modules.Configuration;
using Ralsavel.Modules.TwoWayValveCalibration;
using Ralsavel.Navigation;
using Prism.Events;
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Threading;
using Belrador.MVVM.ViewModels.Base;
using Ralsavel.Models;
using Ralsavel.Models.Instruments;
using Ralsavel.Infrastructure.Directories;
using Belrador.Common.Modules.SplashScreen;
using System.Diagnostics;
using Belrador.Common.Modules.StepStatus.Events;
using Ralsavel.Infrastructure.Models.Steps;

namespace Ralsavel
{
    public class InstrumentViewModel : BelradorViewModelBase, IDisposable
    {
        #region Private Declarations

        private Core _Core;

        private bool _Disposed;

        /// <summary>
        /// Set when Initialize catches an exception. It decides whether the splash window closes or
        /// stays open with its controls shown.
        /// </summary>
        private bool _IsStartUpError = false;

        #endregion

        #region Constructor

        /// <summary>
        /// A new event aggregator is created here, so every view model and the core built below
        /// share this one instance for their events.
        /// </summary>
        public InstrumentViewModel() : base(new EventAggregator())
        {
            if (IsDesignTime) return;

            StartSplashScreen();

            // Blocks this thread for at most ten seconds until the splash thread signals that the
            // window is shown. The handle is null-checked and disposed after this single use.
            SplashScreenHelper.IsSplashScreenShown?.WaitOne(10000);
            SplashScreenHelper.IsSplashScreenShown?.Dispose();

            Initialize();

            CloseSplashScreen();
        }

        #endregion

        #region Properties

        public ApplicationStatusViewModel ApplicationStatusViewModel { get; private set; }

        public LeftNavBarViewModel LeftNavBarViewModel { get; private set; }

        public TabControlViewModel TabControlViewModel { get; private set; }

        public TopNavBarViewModel TopNavBarViewModel { get; private set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Order matters: directories exist before files are installed, and the configuration and
        /// calibration defaults load before Instrument and Core receive them. Build runs before its
        /// view models are read. If any step throws, the later steps are skipped, so the navigation
        /// properties and _Core can stay null.
        /// </summary>
        private void Initialize()
        {
            try
            {
                SplashScreenHelper.ShowStartUpStatus("Creating Directories...");

                Paths.Current.CreateDirectories();

                //create the unicard files
                SplashScreenHelper.ShowStartUpStatus("Creating Files...");

                Files.Current.InstallUnicards();

                ApplicationStatusViewModel = new ApplicationStatusViewModel(EventAggregator);

                var configurationViewModel = new ConfigurationViewModel(EventAggregator);

                configurationViewModel.LoadDefaultFile();

                var calibrationViewModel = new RotaryValveCalibrationViewModel();

                calibrationViewModel.LoadDefaultFile();

                var instrument = new Instrument(EventAggregator, configurationViewModel);

                _Core = new Core(EventAggregator, instrument, configurationViewModel, calibrationViewModel);

                SplashScreenHelper.ShowStartUpStatus("Building Navigation...");

                var navigationBuilder = new NavigationBuilder(EventAggregator, instrument, _Core);

                navigationBuilder.Build();

                LoadStepStatusPreview(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel());

                //set the main window views

                SplashScreenHelper.ShowStartUpStatus("Loading Main Window...");

                LeftNavBarViewModel = navigationBuilder.LeftNavBarViewModel;

                TabControlViewModel = navigationBuilder.TabControlViewModel;

                TopNavBarViewModel = navigationBuilder.TopNavBarViewModel;

            }
            catch (Exception ex)
            {
                _IsStartUpError = true;

                SplashScreenHelper.ShowStartUpStatus(string.Format("Start-up Error: {0}", ex.Message));

                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }
        }

        private void StartSplashScreen()
        {
            Version appVersion = Assembly.GetEntryAssembly().GetName().Version;

            string splashScreenTitle = string.Format("{0} - {1}", "Belrador 7032", appVersion);

            // The splash window gets its own STA thread and dispatcher, so it keeps rendering and
            // showing status while the start-up work blocks the constructor's thread.
            Thread thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher));

                SplashScreenHelper.SplashScreen = new SplashScreenView();

                // Shutting down this thread's dispatcher when the window closes makes
                // Dispatcher.Run return, which lets the thread end.
                SplashScreenHelper.SplashScreen.Closed += (s, e) =>
                        Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);

                SplashScreenHelper.Show(splashScreenTitle, showSplashScreenMinimumTime: false);

                Dispatcher.Run();
            });

            thread.SetApartmentState(ApartmentState.STA);

            thread.Start();
        }

        private void CloseSplashScreen()
        {
            // After a failed start the splash window stays open with its controls, so the error
            // message shown by Initialize remains visible.
            if (_IsStartUpError)
                SplashScreenHelper.ShowWindowControls();
            else
                SplashScreenHelper.Close();
        }

        private void LoadStepStatusPreview(IConfigurationModel configuration)
        {
            EventAggregator
            .GetEvent<StepItemsAddedEvent>()
            .Publish(new StepItemsAddedEventArgs(E7032StepItemsFactory.Create()));
        }

        #endregion

        /// <summary>
        /// Null-conditional because _Core is unset if Initialize failed before creating it.
        /// </summary>
        internal void CleanUp()
        {
            //turn valves to idle
            _Core?.IdleSetpoints();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Guarded by _Disposed, so repeated calls do nothing. The status view model is disposed
        /// only when this is called with disposing true, as Dispose does.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                    ApplicationStatusViewModel?.Dispose();

                _Disposed = true;
            }
        }
    }
}
