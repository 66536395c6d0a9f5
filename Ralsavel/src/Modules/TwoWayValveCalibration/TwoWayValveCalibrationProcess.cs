/*
 * Runs the rotary valve calibration as a process and also serves as its user parameters object:
 * the step reads and writes BackLashOffset, StepsPerFullRotation and ActivityLog on this instance.
 * PerformProcess checks the configuration and connection, clears the log, and builds parameters
 * that point back at this object. It then runs S01_CalibrateTwoWayRotaryValve through PerformWork,
 * idles the setpoints and reports the outcome in the status. The activity log is guarded by a lock
 * and registered for WPF collection synchronization on first access, so lines added from another
 * thread can reach bound views.
 */
using Belrador.Common.Modules.Process;
using Ralsavel.Models;
using Prism.Events;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;

namespace Ralsavel.Modules.TwoWayValveCalibration
{
    internal sealed class TwoWayValveCalibrationProcess : ProcessBase, ITwoWayValveCalibrationUserParameters
    {
        /// <summary>
        /// Seeds the editable values from the calibration view model before any run.
        /// </summary>
        internal TwoWayValveCalibrationProcess(IEventAggregator eventAggregator, Core core) : base(eventAggregator)
        {
            _Core = core;

            BackLashOffset = _Core.RotaryValveCalibrationViewModel.MovementOffset;
            StepsPerFullRotation = _Core.RotaryValveCalibrationViewModel.StepsPerRotation;
        }

        readonly Core _Core;

        // This method is safe to call from a background thread.
        #region ActivityLog

        bool _CollectionSynchronizationEnabled;
        readonly object _CollectionLock = new object();

        private readonly ObservableCollection<string> _ActivityLog = new ObservableCollection<string>();
        /// <summary>
        /// Every access takes the lock, so whichever thread reads first performs the one-time
        /// registration before getting the collection.
        /// </summary>
        public ObservableCollection<string> ActivityLog
        {
            get
            {
                lock (_CollectionLock)
                {
                    EnableCollectionSynchronizationIfNeeded();
                    return _ActivityLog;
                }
            }
        }

        /// <summary>
        /// Called with _CollectionLock held; setting the flag before the UI-thread call keeps the
        /// registration to a single run.
        /// </summary>
        private void EnableCollectionSynchronizationIfNeeded()
        {
            if (_CollectionSynchronizationEnabled) return;

            _CollectionSynchronizationEnabled = true;

            // The registration must run on the UI thread. It names the field, not ActivityLog, as
            // the calling thread holds the lock while it waits here.
            Application.Current.Dispatcher.Invoke(new System.Action(() => BindingOperations.EnableCollectionSynchronization(_ActivityLog, _CollectionLock)));
        }


        #endregion ActivityLog

        #region Porperty Statistics Data

        private string _AverageLongMovementVoltageDiff;
        public string AverageLongMovementVoltageDiff
        {
            get { return _AverageLongMovementVoltageDiff; }
            set
            {
                SetProperty(ref _AverageLongMovementVoltageDiff, value);
            }
        }

        private string _AverageShortMovementVoltageDiff;
        public string AverageShortMovementVoltageDiff
        {
            get { return _AverageShortMovementVoltageDiff; }
            set
            {
                SetProperty(ref _AverageShortMovementVoltageDiff, value);
            }
        }

        private string _AverageVoltageDiff;
        public string AverageVoltageDiff
        {
            get { return _AverageVoltageDiff; }
            set
            {
                SetProperty(ref _AverageVoltageDiff, value);
            }
        }

        /// <summary>
        /// This value and StepsPerFullRotation are the pair the step calibrates, and its writes
        /// raise change notifications here through SetProperty.
        /// </summary>
        private int _BackLashOffset;
        public int BackLashOffset
        {
            get { return _BackLashOffset; }
            set
            {
                SetProperty(ref _BackLashOffset, value);
            }
        }

        private int _StepsPerFullRotation;
        public int StepsPerFullRotation
        {
            get { return _StepsPerFullRotation; }
            set { SetProperty(ref _StepsPerFullRotation, value); }
        }

        #endregion Porperty Statistics Data


        /// <summary>
        /// Calls PerformProcess directly and discards its result.
        /// </summary>
        internal void Start(object obj)
        {
            PerformProcess(obj);
        }

        /// <summary>
        /// Returns false without running when no two-way valve is configured (with a status
        /// message), or when not in test mode and not communicating (with no message). Otherwise it
        /// returns true whether or not the step succeeded, and the outcome shows only in the
        /// status.
        /// </summary>
        protected override bool PerformProcess(object obj)
        {
            if (_Core.ConfigurationViewModel.TwoWayValveType == Belrador.IMS.Valves.ValveControllerType.NotConfigured)
            {
                SetStatus("Stopping Calibration, no two way valve configured");
                return false;
            }

            if (_Core.IsTestMode == false && _Core.IsCommunicating == false) return false;

            // The string is upper-cased before comparing, so "manual set" also matches; null or
            // any other text runs a full calibration.
            bool manualSet = (obj != null && obj.ToString().ToUpper() == "MANUAL SET");

            ClearAll();
            ActivityLog.Clear();

            bool isCancelled = false;

            TwoWayValveCalibrationParameters parameters = CreateParameters(manualSet);

            // A false result from PerformWork counts as cancelled, and CleanUp reports it as an
            // error.
            if (isCancelled
                || PerformWork(new S01_CalibrateTwoWayRotaryValve(_Core, parameters)) == false) isCancelled = true;

            CleanUp(isCancelled);

            return true;
        }

        /// <summary>
        /// UserParameters is this process, so the step's changes land on the properties bound to
        /// the view.
        /// </summary>
        private TwoWayValveCalibrationParameters CreateParameters(bool manualSet)
        {
            return new TwoWayValveCalibrationParameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher)
            {
                RotaryValveCalibrationViewModel = _Core.RotaryValveCalibrationViewModel,
                SetUserParametersOnly = manualSet,
                UserParameters = this
            };
        }

        /// <summary>
        /// Idles the setpoints before the base cleanup on both outcomes, then sets the final
        /// status.
        /// </summary>
        private void CleanUp(bool isCancelled)
        {
            _Core.IdleSetpoints();

            CleanUp();

            if (isCancelled)
                SetStatus("Error. Unable to calibrate rotary valve.");
            else
                SetStatus("Calibration Complete.");
        }

    }
}
