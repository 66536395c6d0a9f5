/*
 * Holds the shared instrument state that every process works against, and runs the background tick
 * that keeps the instrument link alive. Construction applies the two-way rotary valve calibration,
 * builds the busy, temperature and sequence view models, and starts the base timer. It then
 * creates the process map with this core and fetches the idle setpoints process from it. Each tick
 * updates application up-time and, while nothing is busy, sends a link-active message. Processes
 * hand the instrument back to idle by calling IdleSetpoints.
 */
using Belrador.Common.Modules.ApplicationStatus.Publishers;
using Belrador.Common.Modules.ApplicationStatus.ViewModels;
using Belrador.IMS.Valves;
using Ralsavel.Modules.IdleSetpoints.Process;
using Ralsavel.Models.Instruments;
using Ralsavel.Modules.Configuration;
using Ralsavel.Modules.Sequence;
using Ralsavel.Modules.Temperatures;
using Ralsavel.Modules.TwoWayValveCalibration;
using Ralsavel.Navigation;
using Ralsavel.Properties;
using Belrador.MVVM.Commands;
using Prism.Events;
using System;

namespace Ralsavel.Models
{
    /// <summary>
    /// Core class for the 7032D.  All process objects execute against core by passing core objects,
    /// and setting what valve positions they'd like to use.  This is not a great design, i'm aware, 
    /// but it is functional.  Core also controls the timer which controls the idle setpoint execution.  
    /// This is vital as it enables the canister to remain pressurized and ready to use in all cases. 
    /// </summary>
    internal sealed class Core : CoreBase
    {
        /// <summary>
        /// Created with the time Initialize runs; Tick asks it to update the up-time on every tick.
        /// </summary>
        private ApplicationUpTimePublisher _ApplicationUpTimePub;

        private ProcessMap _ProcessMap;
        /// <summary>
        /// Fetched once from the process map and reused on every IdleSetpoints call.
        /// </summary>
        private IdleSetpointsProcess _IdleSetpointsProcess;

        internal Core(
            IEventAggregator eventAggregator, 
            Instrument instrument, 
            ConfigurationViewModel configurationViewModel, 
            RotaryValveCalibrationViewModel rotaryValveCalibrationViewModel
            ) : base(eventAggregator, instrument)

        {
            ConfigurationViewModel = configurationViewModel;
            RotaryValveCalibrationViewModel = rotaryValveCalibrationViewModel;
            // Read once from settings here; the get-only property does not follow later settings
            // changes.
            IsTestMode = Settings.Default.IsTestMode;
            Initialize();
        }

        internal bool IsTestMode
        {
            get;
        }
        public IsBusyViewModel IsBusyViewModel { get; private set; }

        public ConfigurationViewModel ConfigurationViewModel { get; }
        public RotaryValveCalibrationViewModel RotaryValveCalibrationViewModel { get; }

        public BelradorCommand ClearErrorCommand { get; private set; }
        public TemperaturesSub Temperatures { get; private set; }
        public SequenceViewModel SequenceViewModel { get; private set; }

        /// <summary>
        /// Nothing is sent to the instrument when the configured two-way valve type is the enum's
        /// default value. Otherwise steps per revolution and backlash offset are always sent, and
        /// run current is sent only when the calibration has one.
        /// </summary>
        private void SetTwoWayValveRotaryParameters()
        {
            if(ConfigurationViewModel.TwoWayValveType != default(ValveControllerType))
            {
                Instrument7032D.SetTwoWayStepsPerFullRevolution(RotaryValveCalibrationViewModel.StepsPerRotation);
                Instrument7032D.SetTwoWayBackLashOffset(RotaryValveCalibrationViewModel.MovementOffset);
                if(RotaryValveCalibrationViewModel.RunCurrent.HasValue)
                {
                    Instrument7032D.SetTwoWayRunCurrent(RotaryValveCalibrationViewModel.RunCurrent.Value);
                }
            }
        }

        private void Initialize()
        {
            // InitializeViewModels must run before StartTimer, because it creates the
            // IsBusyViewModel that Tick reads.
            SetTwoWayValveRotaryParameters();
            InitializeViewModels();
            ConfigureTimer();
            this.StartTimer();
            _ApplicationUpTimePub = new ApplicationUpTimePublisher(EventAggregator, DateTime.Now);
            _ProcessMap = new ProcessMap(EventAggregator, this);
            _IdleSetpointsProcess = _ProcessMap.GetProcess<IdleSetpointsProcess>();
            ClearErrorCommand = new BelradorCommand(ClearErrorExecute);
        }
        private void ClearErrorExecute(object obj)
        {
            ClearError();                
        }

      
        private void InitializeViewModels()
        {
            IsBusyViewModel = new IsBusyViewModel(EventAggregator);
            // The shallow clone of the loaded model is taken inside the using block, before the
            // temperatures view model is disposed, and TemperaturesSub is built on that clone.
            using (var temps = new TemperaturesViewModel())
            {
                temps.LoadDefaultFile();
                var temperaturesModel = temps.ShallowCloneOfUnderLyingModel();
                Temperatures = new TemperaturesSub(EventAggregator, temperaturesModel);
            }
            SequenceViewModel = new SequenceViewModel(EventAggregator);
        }
        private void ConfigureTimer()
        {
            IsTimeOutEnabled = false;  //Currently the 7032 won't come back from disconnect, so we'll disable timeout.
        }

        /// <summary>
        /// Starts the idle setpoints process with a default argument; BackflushProcess calls this
        /// from its cleanup.
        /// </summary>
        internal void IdleSetpoints()
        {
            _IdleSetpointsProcess.Start(default);
        }
     
        protected override void Tick()
        {
            _ApplicationUpTimePub.UpdateUpTime();
            if(!IsBusyViewModel.IsBusy) SendLinkActive();
        }
    }
}
