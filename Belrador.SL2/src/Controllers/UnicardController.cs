using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using Belrador.Common.Enums;
using Belrador.Common.Utils;
using Belrador.Logging;
using Belrador.SL2.Lib;
using Belrador.SL2.Models;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SL2.Protocols;
using Belrador.SLX.Events.Handlers;
using Prism.Events;
using Timer = System.Threading.Timer;

namespace Belrador.SL2.Controllers
{
    /// <summary>
    /// Base class for Unicard Component controllers which use
    /// the Unicard to communicate with the component.
    /// <para>This abstract class is intended to be used where a one Component 
    /// controller instance is controlling/monitoring one Component.</para>
    /// </summary>
    public abstract class UnicardController
        : IUnicardController
    {
        #region Fields
        private Dictionary<string, ICalibration<double>> _AnalogIns;
        private Dictionary<string, IComponentSetValue<byte>> _AnalogOuts;
        private readonly Comports _Comports = new Comports();
        private AutoResetEvent _AutoEvent;
        private UnicardCommunication _Communication;
        private DataProcessed _DataProcessed;
        private DataReceived _DataReceived;
        private Dictionary<string, ICalibration<double>> _PressureSensors;
        private readonly ProcessUnicard _ProcessUnicard;
        private readonly RS232 _RS232;
        private Dictionary<string, IComponentSetValue<bool>> _Solenoids;
        private Dictionary<string, ITemperatureZone<double>> _TemperatureZones;
        private Dictionary<string, IComponentSetValue<bool>> _TwoPosValves;
        private Timer _Tmr;
        private readonly Unicard _Unicard;
        private int _Working;
        private readonly SafetyTrips _SafetyTrips;
        private readonly bool _IsTestMode;
        private readonly string _LogDirectory;
        private const int COMS_FAILED_THRESHOLD = 2;
        private readonly BelradorStopwatch _RetryDelayTimer = new BelradorStopwatch();
        private readonly BelradorStopwatch _LogDelayTimer = new BelradorStopwatch();
        private int _ComsFailedCount;
        private int _TotalComsFailCnt;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes the controller which will use 
        /// the specified Unicard to communicate with
        /// the specified Component.
        /// </summary>
        public UnicardController(IUnicardControllerParameters parameters)
        {
            // In test mode IsCommunicating always reports true, whatever the board does.
            _LogDirectory = parameters.LogDirectory;
            _IsTestMode = parameters.IsTestMode;

            // Any failure while building the board objects or opening the port is only logged, so
            // the controller is still constructed. Fields assigned after the failing step keep
            // their defaults.
            try
            {
                _Unicard = new Unicard(parameters);
                _ProcessUnicard = new ProcessUnicard(_Unicard);
                _RS232 = new RS232(parameters.BoardNumber, parameters.Comport, @"C:\SmartLabs\Data\ErrorLogs\");
                // Initialize runs before the port is opened, so the component dictionaries and the
                // status objects exist before any data can arrive.
                Initialize(parameters.EventAggregator);
                _RS232.Open();
                // The comport entry is named "Unicard" plus the board number, for example
                // "Unicard3" for board 3. The same tag is used for this board's log entries.
                _Comports
                    .AddComportItem(new ComportItem(
                                   $"Unicard{BoardNumber}",
                                   BoardNumber,
                                   Comport));
                this._SafetyTrips = new SafetyTrips(GetType().Name);

                // Safety trips listen to every temperature zone on the board, so a zone trip
                // reaches the SafetyTrips collection exposed below.
                this._SafetyTrips.AddListeners(this._Unicard.GetTemperatureZones());
            }
            catch (Exception e)
            {
                DebugLog.WriteToLog(this._LogDirectory,
                                    e,
                                    $"Unicard{parameters.BoardNumber}");
            }
        }

        /// <summary>
        /// Overload built from a map rather than a parameters object. Test mode is always off here,
        /// and logs go to the map's calibration path.
        /// </summary>
        public UnicardController(IEventAggregator eventAggregator, MapBase map, byte boardNumber, byte comport)
        {
            _LogDirectory = map.CalibrationPath;
            _IsTestMode = false;

            try
            {
                _Unicard = new Unicard(eventAggregator, map, boardNumber);
                _ProcessUnicard = new ProcessUnicard(_Unicard);
                _RS232 = new RS232(boardNumber, comport, @"C:\SmartLabs\Data\ErrorLogs\");
                Initialize(eventAggregator);
                _RS232.Open();
                _Comports
                    .AddComportItem(new ComportItem(
                                   $"Unicard{BoardNumber}",
                                   BoardNumber,
                                   Comport));
                this._SafetyTrips = new SafetyTrips(GetType().Name);
                this._SafetyTrips.AddListeners(this._Unicard.GetTemperatureZones());
            }
            catch (Exception e)
            {
                DebugLog.WriteToLog(this._LogDirectory,
                                    e,
                                    $"Unicard{boardNumber}");
            }
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Initializes the controller.
        /// </summary>
        private void Initialize(IEventAggregator eventAggregator)
        {
            // The component dictionaries are filled first. The status objects are created after
            // them, and broadcasts are enabled right after each one is created.
            InitializeTemperatureZones();
            InitializeSolenoids();
            InitializeTwoPosValves();
            InitializeAnalogIns();
            InitializeAnalogOuts();
            InitializePressureSensors();
            // The communication status object must exist before EnableCommunicationEventBroadcasts
            // runs, and the data objects before EnableDataEventBroadcasts, because the enable
            // calls use them.
            InitializeCommunicationComponent(eventAggregator);
            EnableCommunicationEventBroadcasts();
            InitializeDataComponents(eventAggregator);
            EnableDataEventBroadcasts();
        }

        /// <summary>
        /// Enables or Disables use of Virtual Analog Components.
        /// </summary>
        /// <param name="value"></param>
        protected void SetIsVirtualComponentsEnabled(bool value)
        {
            _Unicard.SetIsVirtualComponentsEnabled(value);
        }

        /// <summary>
        /// Enables or Disables use of MPOS Bits for protocol.
        /// </summary>
        /// <param name="value"></param>
        protected void SetIsMPOSBitsEnabled(bool value)
        {
            _Unicard.SetIsMPOSBitsEnabled(value);
        }

        /// <summary>
        ///     Specifies that this component is linked to another component.
        ///     Must have the same number of solenoids and same solenoid numbers
        /// </summary>
        /// <param name="componentName">Root physical component name</param>
        /// <param name="virtualComponentName">Base component controller name</param>
        protected void AddLinkComponent(string componentName, string virtualComponentName)
        {
            _Unicard.AddLinkComponent(componentName, virtualComponentName);
        }

        /// <summary>
        /// Refreshes the communication and data states.
        /// </summary>
        public virtual void Refresh()
        {
            RefreshIsCommunicating();
            RefreshIsDataReceived();
            RefreshIsDataProcessed();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Specifies the Unicard's board number.
        /// </summary>
        public byte BoardNumber => _Unicard.BoardNumber;

        /// <summary>
        /// Specifies the Unicard's com port number.
        /// </summary>
        public byte Comport => _RS232.Comport;

        /// <summary>
        /// Indicates the Unicard's communication state with the Cpu.
        /// </summary>
        public bool IsCommunicating
        {
            get
            {
                // In test mode this reports true even if _Communication never changed.
                if (_IsTestMode) return true;
                return _Communication.Value;
            }
            private set
            {
                var isCommunicating = value;
                // The setter forces true in test mode, so a lost link never reaches subscribers
                // there.
                if(_IsTestMode) isCommunicating = true;
                // CommunicationChanged is raised only when the stored value actually changes.
                if (_Communication.SetValue(isCommunicating))
                    RaiseCommunicationChanged();
            }
        }

        /// <summary>
        /// Specifies the processed state of the data.
        /// </summary>
        public bool IsDataProcessed
        {
            get
            {
                return _DataProcessed.Value;
            }
            private set
            {
                // DataProcessed is raised on every write, whether the value is true or false. When
                // the value is unchanged, the status object is refreshed instead.
                RaiseDataProcessed();
                if(!_DataProcessed.SetValue(value))
                    _DataProcessed.Refresh();
            }
        }

        /// <summary>
        /// Indicates whether data was received from the Unicard.
        /// </summary>
        public bool IsDataReceived
        {
            get
            {
                return _DataReceived.Value;
            }
            private set
            {
                // DataReceived is raised only for a successful read. A false write only updates or
                // refreshes the stored state.
                if (value)
                    RaiseDataReceived();
                if (!_DataReceived.SetValue(value))
                    _DataReceived.Refresh();
            }
        }

        internal MapBase MapBase
        {
            get
            {
                return _Unicard.MapBase;
            }
        }

        /// <summary>
        /// Specifies a list of comports
        /// </summary>
        public IComports Comports => _Comports;

        /// <summary>
        /// Specifies the list of safety trips sent from the Unicard.
        /// </summary>
        public ISafetyTrips SafetyTrips => _SafetyTrips;
        #endregion

        #region Set/Configure/Get
        /// <summary>
        /// Inverses the ready state of the connected GC.
        /// </summary>
        /// <param name="value"></param>
        protected void SetInverseGCReady(bool value)
        {
            _Unicard.InverseGCReady = value;
        }

        /// <summary>
        /// Configures the IsSolenoidsInversed status for this Unicard.
        /// </summary>
        protected void SetIsSolenoidsInversed(bool value)
        {
            _Unicard.IsSolenoidsInversed = value;
        }

        /// <summary>
        /// Configures the IsTwoPosValvesInversed status for this Unicard.
        /// </summary>
        protected void SetIsTwoPosValvesInversed(bool value)
        {
            _Unicard.IsTwoPosValvesInversed = value;
        }

        /// <summary>
        /// Gets the Analog Inputz with the specified name.
        /// </summary>
        /// <param name="name">Name of the Analog Input.</param>
        public ICalibration<double> GetAnalogIn([CallerMemberName] string name = null)
        {
            return _Unicard.GetAnalogIn(name);
        }

        /// <summary>
        /// Gets all the Analog Inputs.
        /// </summary>
        public Dictionary<string, ICalibration<double>>.ValueCollection GetAnalogIns()
        {
            return _AnalogIns.Values;
        }

        /// <summary>
        /// Gets the Analog Output with the specified name.
        /// </summary>
        /// <param name="name">Name of the Analog Output.</param>
        public IComponentSetValue<byte> GetAnalogOut([CallerMemberName] string name = null)
        {
            return _Unicard.GetAnalogOut(name);
        }

        /// <summary>
        /// Gets the Analog Output with the specified name.
        /// </summary>
        /// <param name="isValve">A value indicating whether to return a virtual valve.</param>
        /// <param name="name">Name of the Analog Output.</param>
        public IComponentSetValue<bool> GetAnalogOut(bool isValve, [CallerMemberName] string name = null)
        {
            return _Unicard.GetAnalogOut(name);
        }

        /// <summary>
        /// Gets all the Analog Outputs.
        /// </summary>
        public Dictionary<string, IComponentSetValue<byte>>.ValueCollection GetAnalogOuts()
        {
            return _AnalogOuts.Values;
        }

        /// <summary>
        /// Gets the GC Input with the specified name.
        /// </summary>
        /// <param name="name">Name of the GC Input.</param>
        public IComponentValue<bool> GetGCIn([CallerMemberName] string name = null)
        {
            return _Unicard.GetGCIn(name);
        }

        /// <summary>
        /// Gets the GC Output with the specified name.
        /// </summary>
        /// <param name="name">Name of the GC Output.</param>
        public IComponentSetValue<bool> GetGCOut([CallerMemberName] string name = null)
        {
            return _Unicard.GetGCOut(name);
        }

        /// <summary>
        /// Gets the MPOS Bit with the specified name.
        /// </summary>
        /// <param name="name">Name of the Valve Device.</param>
        public IComponentSetValue<bool> GetMPOSBit([CallerMemberName] string name = null)
        {
            return _Unicard.GetMPOSBit(name);
        }

        /// <summary>
        /// Gets the LED with the specified name.
        /// </summary>
        /// <param name="name">Name of the LED.</param>
        public IComponentSetValue<bool> GetLED([CallerMemberName] string name = null)
        {
            return _Unicard.GetLED(name);
        }

        /// <summary>
        /// Gets the multi position valve with the specified name.
        /// </summary>
        /// <param name="name">Name of the multi position valve.</param>
        public IComponentSetValue<int> GetMultiPositionValve([CallerMemberName] string name = null)
        {
            return _Unicard.GetMultiPositionValve(name);
        }

        /// <summary>
        /// Gets the Analog Input with the specified pressure sensor name.
        /// </summary>
        /// <param name="name">Name of the Pressure Sensor.</param>
        public ICalibration<double> GetPressureSensor([CallerMemberName] string name = null)
        {
            return _Unicard.GetPressureSensor(name);
        }

        /// <summary>
        /// Gets all the Analog Input Pressure Sensors.
        /// </summary>
        public Dictionary<string, ICalibration<double>>.ValueCollection GetPressureSensors()
        {
            return _PressureSensors.Values;
        }

        /// <summary>
        /// Gets the solenoid with the specified name.
        /// </summary>
        /// <param name="name">Name of the solenoid.</param>
        public IComponentSetValue<bool> GetSolenoid([CallerMemberName] string name = null)
        {
            return _Unicard.GetSolenoid(name);
        }

        /// <summary>
        /// Gets all the GC Solenoids.
        /// </summary>
        public Dictionary<string, IComponentSetValue<bool>>.ValueCollection GetSolenoids()
        {
            return _Solenoids.Values;
        }

        /// <summary>
        /// Gets the temperature zone with the specified name.
        /// </summary>
        /// <param name="name">Name of the temperature zone.</param>
        public ITemperatureZone<double> GetTemperatureZone([CallerMemberName] string name = null)
        {
            return _Unicard.GetTemperatureZone(name);
        }

        /// <summary>
        /// Gets the temperature zone with the specified name.
        /// </summary>
        /// <param name="isValve">A value indicating whether to return a virtual valve.</param>
        /// <param name="name">Name of the temperature zone.</param>
        public ITemperatureZone<bool> GetTemperatureZone(bool isValve, [CallerMemberName] string name = null)
        {
            return _Unicard.GetTemperatureZone(name);
        }

        /// <summary>
        /// Gets all the GC Temperature Zones.
        /// </summary>
        public Dictionary<string, ITemperatureZone<double>>.ValueCollection GetTemperatureZones()
        {
            return _TemperatureZones.Values;
        }

        /// <summary>
        /// Gets the two position valve with the specified name.
        /// </summary>
        /// <param name="name">Name of the two position valve.</param>
        public IComponentSetValue<bool> GetTwoPosValve([CallerMemberName] string name = null)
        {
            return _Unicard.GetTwoPosValve(name);
        }

        /// <summary>
        /// Gets all the two position valves.
        /// </summary>
        public Dictionary<string, IComponentSetValue<bool>>.ValueCollection GetTwoPosValves()
        {
            return _TwoPosValves.Values;
        }

        /// <summary>
        /// Gets the Analog Input with the specified Voltage Sensor name.
        /// </summary>
        /// <param name="name">Name of the Voltage Sensor.</param>
        public ICalibration<double> GetVoltageSensor([CallerMemberName] string name = null)
        {
            return _Unicard.GetVoltageSensor(name);
        }

        /// <summary>
        /// Forces a refresh of the specified Unicard component.
        /// </summary>
        public void RefreshComponent(string name)
        {
            _Unicard.RefreshComponent(name);
        }

        /// <summary>
        /// Refreshes the IsCommunicating property.
        /// </summary>
        public void RefreshIsCommunicating()
        {
            _Communication.Refresh();
        }

        /// <summary>
        /// Refreshes the IsDataProcessed property.
        /// </summary>
        public void RefreshIsDataProcessed()
        {
            _DataProcessed.Refresh();
        }

        /// <summary>
        /// Refreshes the IsDataReceived property.
        /// </summary>
        public void RefreshIsDataReceived()
        {
            _DataReceived.Refresh();
        }

        /// <summary>
        /// Cascade call to save this board's Config.
        /// </summary>
        public void SaveCalibrationData()
        {
            _Unicard.SaveCalibrationData();
        }

        /// <summary>
        /// Sends a Link Active cascade call.
        /// </summary>
        public void SendLinkActive()
        {
            _Unicard.LinkActive = true;
        }

        /// <summary>
        /// Sets the GC ready contact type based on the GC model.
        /// </summary>
        [Obsolete("Deprecated - Use SetGCReadyContactType instead")]
        protected void SetIsGC6890or7890(bool value)
        {
            // A true value maps to a contact that is closed when the GC is ready. A false value
            // maps to one that is open when ready.
            SetGCReadyContactType(value ? ContactType.IsClosedWhenGCIsReady : ContactType.IsOpenWhenGCIsReady);
        }

        /// <summary>
        /// Toggles the ready contact between normally closed vs normally open
        /// </summary>
        protected void SetGCReadyContactType(ContactType value)
        {
            _Unicard.GCReadyContactType = value;
        }

        /// <summary>
        /// How many failed comms from the unicard till we signal we lost comms
        /// Default value is 2, because we should get comms every other loop
        /// </summary>
        protected void SetCommFailCountThreshold(int value)
        {
            // The value is clamped to the range 2 to 100. For example, 0 becomes 2 and 250 becomes
            // 100.
            var threshold = value;
            if (threshold < COMS_FAILED_THRESHOLD)
                threshold = COMS_FAILED_THRESHOLD;

            const int MaximumThreshold = 100;
            if (threshold > MaximumThreshold)
                threshold = MaximumThreshold;

            // GetIsCommunicating compares the consecutive-failure count against this threshold.
            // With a threshold of 2, the third missed read in a row reports lost communication.
            _Unicard.CommFailCountThreshold = threshold;
        }

        /// <summary>
        /// Sets IgnoreGCOut1Shutdown
        /// </summary>
        protected void SetIgnoreGCOut1Shutdown(bool value)
        {
            _Unicard.IgnoreGCOut1Shutdown = value;
        }

        /// <summary>
        /// Sets IgnoreGCOut2Shutdown
        /// </summary>
        protected void SetIgnoreGCOut2Shutdown(bool value)
        {
            _Unicard.IgnoreGCOut2Shutdown = value;
        }

        /// <summary>
        /// Shutdown the respective board.
        /// </summary>
        public void ShutDown()
        {
            // Solenoids, heaters and analog outputs are switched off first, then the LEDs and
            // two-position valves. The GC outputs stay as they are when their ignore flag is set.
            TurnOffSolenoids();
            TurnOffTemperatureZones();
            TurnOffAnalogOuts();
            _Unicard.LED1 = false;
            _Unicard.LED2 = false;
            _Unicard.TwoPosA = false;
            _Unicard.TwoPosB = false;
            if(!_Unicard.IgnoreGCOut1Shutdown)
                _Unicard.GCOut1 = false;
            if(!_Unicard.IgnoreGCOut2Shutdown)
                _Unicard.GCOut2 = false;
        }

        /// <summary>
        /// Turns off the analog outs.
        /// </summary>
        internal void TurnOffAnalogOuts()
        {
            foreach (var analogOut in GetAnalogOuts())
                analogOut.SetValue(0);
        }

        /// <summary>
        /// Turns off the solenoids.
        /// </summary>
        internal void TurnOffSolenoids()
        {
            foreach (var solenoid in GetSolenoids())
                solenoid.SetValue(false);
        }

        /// <summary>
        /// Turns off the temperature zones..
        /// </summary>
        internal void TurnOffTemperatureZones()
        {
            foreach (var tempZone in GetTemperatureZones())
            {
                // Heater maximum and setpoint are both set to 0, so the zone can neither drive
                // power nor call for heat.
                tempZone.Controller.SetHeaterMax(0);
                tempZone.Controller.SetSetpoint(0);
            }
        }

        /// <summary>
        /// Returns the metadata for this Unicard.
        /// </summary>
        public override string ToString()
        {
            return _Unicard.ToString();
        }
        #endregion

        #region Processes
        /// <summary>
        /// Processes the timestamp.
        /// </summary>
        internal void InitialProcess()
        {
            // The first processing pass uses whatever input is buffered, with data-received passed
            // as false.
            _ProcessUnicard.Process(_RS232.GetInput(), false);
        }

        /// <summary>
        /// Lost communication counts as "dropped" after more than 10 failed reads in a row. At the
        /// 400 ms timer period that is about 4.4 s without data.
        /// </summary>
        private bool CommsDropped => this._ComsFailedCount > 10;

        /// <summary>
        /// Processes the data read from the Unicard.
        /// </summary>
        internal void Read()
        {
            // Read returns whether data arrived. That one flag drives received, processed, the
            // failure count and the communication state, in this order.
            var data = _RS232.Read();
            IsDataReceived = data;
            _ProcessUnicard.Process(_RS232.GetInput(), data);
            IsDataProcessed = data;
            // The failure count must be updated before GetIsCommunicating reads it.
            UpdateComsFailedCount(data);
            IsCommunicating = GetIsCommunicating();

            // A reconnect is tried only once communication has dropped, and at most once per
            // back-off period.
            if (!CommsDropped) return;
            if (CanRetryConnection())
                _RS232.RetryConnection();
        }


        /// <summary>
        /// Determines if the back off period has elapsed enough to try
        /// reconnecting
        /// </summary>
        private bool CanRetryConnection()
        {
            // The first call starts the back-off clock and returns false. A retry is allowed once
            // more than 5 s have passed, and the clock is then stopped, so the next call starts a
            // new 5 s wait.
            if (!_RetryDelayTimer.IsRunning)
            {
                _RetryDelayTimer.Restart();
            }

            if (!(_RetryDelayTimer.Elapsed.TotalSeconds > 5)) return false;
            _RetryDelayTimer.Stop();
            return true;
        }


        /// <summary>
        /// Processes the transmit data to the Unicard.
        /// </summary>
        internal void Write()
        {
            // The output frame is built from the current component state, so values set since the
            // last cycle go out with this write.
            _RS232.Write(_ProcessUnicard.GetOutput());
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// Executes the communication routine, sending
        /// and receiving data and then processing it.
        /// </summary>
        protected virtual void Communicate()
        {
            // Reading comes before writing, so the outgoing frame reflects the latest processed
            // input.
            Read();
            Write();
        }
        #endregion

        #region Configure Methods
        /// <summary>
        /// Configures the calibration and resolution properties 
        /// for the analog sensor with the specified name.
        /// </summary>
        /// <param name="name">Name of the Analog In component.</param>
        protected IAnalogInConfig ConfigureAnalogIn([CallerMemberName] string name = null)
        {
            return _Unicard.GetAnalogIn(name);
        }

        /// <summary>
        /// Configures the calibration and resolution properties 
        /// for the analog sensor with the specified name.
        /// </summary>
        /// <param name="name">Name of the Analog In component.</param>
        protected IPressureSensorConfig ConfigurePressureSensor([CallerMemberName] string name = null)
        {
            return _Unicard.GetPressureSensor(name);
        }

        /// <summary>
        /// Configures the calibration and resolution properties 
        /// for the temperature zone with the specified name.
        /// </summary>
        /// <param name="name">Name of the temperature zone.</param>
        protected ITemperatureZoneConfig ConfigureTemperatureZone([CallerMemberName] string name = null)
        {
            return _Unicard.GetTemperatureZone(name);
        }

        /// <summary>
        /// Configures the calibration and resolution properties 
        /// for the voltage sensor with the specified name.
        /// </summary>
        /// <param name="name">Name of the Analog In component.</param>
        protected IVoltageSensorConfig ConfigureVoltageSensor([CallerMemberName] string name = null)
        {
            return _Unicard.GetVoltageSensor(name);
        }
        #endregion

        #region Start/Stop
        /// <summary>
        /// Starts the communication with the hardware
        /// board at a specified interval.
        /// </summary>
        protected void Start()
        {
            //--------Main Communication Timer --------
            if(_RS232.Comport == 0)
                return;

            // One input pass and one write are done up front, so the board gets an output frame
            // before the first timer tick.
            InitialProcess();
            Write();
            _AutoEvent = new AutoResetEvent(false);
            // The first tick fires immediately, then every 400 ms. Each tick runs a full
            // read/write cycle.
            _Tmr = new Timer(MainRunTime, _AutoEvent, 0, 400);
        }

        /// <summary>
        /// Stops the communication with the hardware.
        /// </summary>
        protected void Stop()
        {
            // Stop only suspends the timer. The timer object stays alive until Dispose.
            _Tmr?.Change(Timeout.Infinite, Timeout.Infinite);
        }
        #endregion

        #region Initialize Fields
        /// <summary>
        /// Initializes the AnalogInsDictionary.
        /// </summary>
        private void InitializeAnalogIns()
        {
            _AnalogIns = new Dictionary<string, ICalibration<double>>();
            foreach (var analogIn in _Unicard.GetAnalogIns())
                _AnalogIns.Add(analogIn.Name, analogIn);
        }

        /// <summary>
        /// Initializes the AnalogOutsDictionary.
        /// </summary>
        private void InitializeAnalogOuts()
        {
            _AnalogOuts = new Dictionary<string, IComponentSetValue<byte>>();
            foreach (var analogOut in _Unicard.GetAnalogOuts())
                _AnalogOuts.Add(analogOut.Name, analogOut);
        }

        /// <summary>
        /// Initializes the CommunicationComponent.
        /// </summary>
        private void InitializeCommunicationComponent(IEventAggregator eventAggregator)
        {
            _Communication = new UnicardCommunication(
                eventAggregator,
                boardNumber: BoardNumber,
                name: "IsCommunicating",
                physicalComponentName: "IsCommunicating");
        }

        /// <summary>
        /// Initializes the DataProcessComponent.
        /// </summary>
        /// <param name="eventAggregator"></param>
        private void InitializeDataComponents(IEventAggregator eventAggregator)
        {
            _DataProcessed =
                new DataProcessed(eventAggregator,
                                  boardNumber: BoardNumber,
                                  name: "DataProcessed",
                                  physicalComponentName: "DataProcessed");
            _DataReceived =
                new DataReceived(eventAggregator,
                                 boardNumber: BoardNumber,
                                 name: "DataReceived",
                                 physicalComponentName: "DataReceived");
        }

        /// <summary>
        /// Initializes the PressureSensorsDictionary.
        /// </summary>
        private void InitializePressureSensors()
        {
            _PressureSensors = new Dictionary<string, ICalibration<double>>();
            foreach (var pressureSensor in _Unicard.GetPressureSensors())
                _PressureSensors.Add(pressureSensor.Name, pressureSensor);
        }

        /// <summary>
        /// Initializes the SolenoidsDictionary.
        /// </summary>
        private void InitializeSolenoids()
        {
            _Solenoids = new Dictionary<string, IComponentSetValue<bool>>();
            foreach (var solenoid in _Unicard.GetSolenoids())
                _Solenoids.Add(solenoid.Name, solenoid);
        }

        /// <summary>
        /// Initializes the TemperatureGCZonesDictionary.
        /// </summary>
        private void InitializeTemperatureZones()
        {
            _TemperatureZones = new Dictionary<string, ITemperatureZone<double>>();
            foreach (var temperatureZone in _Unicard.GetTemperatureZones())
                _TemperatureZones.Add(temperatureZone.Name, temperatureZone);
        }

        /// <summary>
        /// Initializes the TwoPosValvesDictionary.
        /// </summary>
        private void InitializeTwoPosValves()
        {
            _TwoPosValves = new Dictionary<string, IComponentSetValue<bool>>();
            foreach (var twoPosValve in _Unicard.GetTwoPosValves())
                _TwoPosValves.Add(twoPosValve.Name, twoPosValve);
        }
        #endregion

        #region Main Runtime
        /// <summary>
        /// Performs the communication with the Unicard.
        /// <para>This is the entry point of the background thread.</para>
        /// </summary>
        private void MainRunTime(object state)
        {
            // A tick that fires while the previous cycle is still running is skipped, so serial
            // reads and writes do not overlap.
            if (Interlocked.Exchange(ref _Working, 1) == 1)
                return;
            // check and resolve any COMS issues
            Communicate();
            // _Working is reset only when Communicate returns normally.
            _Working = 0;
        }
        #endregion

        #region ComsFailCount
        private bool GetIsCommunicating()
        {
            // Communication is still reported while the consecutive failures stay at or under the
            // threshold. Beyond it, each call adds one to the total failure count.
            if (_ComsFailedCount <= _Unicard.CommFailCountThreshold) return true;
            // Both counters stop at Int32.MaxValue so they never wrap around to negative values.
            if (_TotalComsFailCnt < Int32.MaxValue)
            {
                _TotalComsFailCnt++;
            }
            LogCommFailure();
            return false;
        }

        private void LogCommFailure()
        {
            // A log entry is written only when the delay clock is not running. Once more than 30 s
            // have passed the clock stops, so a persistent outage is logged about every 30 s
            // instead of every 400 ms tick.
            if (!_LogDelayTimer.IsRunning)
            {
                DebugLog.WriteToLog(this._LogDirectory, $"Not communicating, no data received. Total Communication Failures[{_TotalComsFailCnt}] Consecutive Failures[{_ComsFailedCount}]", $"Unicard{BoardNumber}", false);
                _LogDelayTimer.Restart();
            }
            if (_LogDelayTimer.Elapsed.TotalSeconds > 30)
            {
                _LogDelayTimer.Stop();
            }
        }

        private void UpdateComsFailedCount(bool dataReceived)
        {
            if (dataReceived)
            {
                // Any successful read resets the consecutive count to 0. The running total of
                // failures is kept.
                _ComsFailedCount = 0;
            }
            else
            {
                if (_ComsFailedCount < Int32.MaxValue)
                {
                    _ComsFailedCount++;
                }
            }
        }
        #endregion


        #region Events
        #region Communication Events
        /// <summary>
        /// Raises the CommunicationChanged event.
        /// </summary>
        private void RaiseCommunicationChanged()
        {
            CommunicationChanged?.Invoke(this, DateTime.Now);
        }

        /// <summary>
        /// Raised when the communication state with the Cpu gets updated.
        /// </summary>
        protected event CommunicationChangedEventHandler CommunicationChanged;
        /// <summary>
        /// Raised when the communication state with the Cpu gets updated.
        /// </summary>
        event CommunicationChangedEventHandler INotifyCommunicationChanged.CommunicationChanged
        {
            add
            {
                CommunicationChanged += value;
            }
            remove
            {
                CommunicationChanged -= value;
            }
        }

        /// <summary>
        /// Disables all event raisers.
        /// <para>Required call to handle events using the events collection.</para>
        /// </summary>
        protected internal void DisableCommunicationEventBroadcasts()
        {
            // Turns off publishing through the communication status object. The
            // CommunicationChanged event on this class is still raised.
            _Communication.SetCanPublishEvents(false);
        }

        /// <summary>
        /// Enables all event raisers.
        /// </summary>
        protected internal void EnableCommunicationEventBroadcasts()
        {
            _Communication.SetCanPublishEvents(true);
        }
        #endregion
        #region Data Received Events
        /// <summary>
        /// Raised when the processed state of the data changes.
        /// </summary>
        protected event DataProcessedEventHandler DataProcessed;
        /// <summary>
        /// Raised when the processed state of the data changes.
        /// </summary>
        event DataProcessedEventHandler INotifyDataProcessed.DataProcessed
        {
            add
            {
                DataProcessed += value;
            }
            remove
            {
                DataProcessed -= value;
            }
        }

        /// <summary>
        /// Raised when the data received state changes.
        /// </summary>
        protected event DataReceivedEventHandler DataReceived;
        /// <summary>
        /// Raised when the data received state changes.
        /// </summary>
        event DataReceivedEventHandler INotifyDataReceived.DataReceived
        {
            add
            {
                DataReceived += value;
            }
            remove
            {
                DataReceived -= value;
            }
        }

        /// <summary>
        /// Disables all event raisers.
        /// <para>Required call to handle events using the events collection.</para>
        /// </summary>
        protected internal void DisableDataEventBroadcasts()
        {
            _DataReceived.SetCanPublishEvents(false);
            _DataProcessed.SetCanPublishEvents(false);
        }

        /// <summary>
        /// Enables all event raisers.
        /// </summary>
        protected internal void EnableDataEventBroadcasts()
        {
            _DataReceived.SetCanPublishEvents(true);
            _DataProcessed.SetCanPublishEvents(true);
        }

        /// <summary>
        /// Raises the DataProcessed event.
        /// </summary>
        private void RaiseDataProcessed()
        {
            DataProcessed?.Invoke(this, DateTime.Now);
        }

        /// <summary>
        /// Raises the DataReceived event.
        /// </summary>
        private void RaiseDataReceived()
        {
            DataReceived?.Invoke(this, DateTime.Now);
        }
        #endregion
        #endregion

        #region IDisposable
        bool _Disposed;

        /// <summary>
        /// Finalizes the UnicardController before being
        /// deallocated from memory.
        /// </summary>
        ~UnicardController()
        {
            Dispose(false);
        }

        /// <summary>
        /// Releases all unmanaged resources used by
        /// this UnicardController.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by
        /// this UnicardController.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed) return;
            if (disposing)
            {
                // The timer is stopped and disposed before the board objects, so no tick runs
                // against disposed objects.
                Stop();
                _Tmr?.Dispose();
                _SafetyTrips?.Dispose();
                _Unicard?.Dispose();
            }
            // The serial port is released on both paths, including from the finalizer, where
            // managed members are left alone.
            _RS232?.Dispose();
            _Disposed = true;
        }
        #endregion
    }
}
