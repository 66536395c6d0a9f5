using System;
using Belrador.Common.Enums;
using Belrador.IMS.Controllers;
using Belrador.IMS.Enums;
using Belrador.IMS.RotaryValvePositions.SixteenPort;
using Belrador.IMS.Valves;
using Belrador.IMS.Valves.Base;
using Belrador.IMS.Valves.SixteenPortValve;
using Belrador.IMS.Valves.TwoWayValves;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D;
using Belrador.SL2.Controllers;

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D
{
    /// <summary>
    /// The 7032D inlet: Unicard 7 (zones, valves, sensors, GC link, LEDs) plus the IMS 16-port
    /// stream select valve and the two-way loop valve. Valve positions are read from the encoder
    /// voltages the board measures; the moves are non-blocking polls that callers repeat until
    /// they report success.
    /// </summary>
    public class Instrument7032D : UnicardController
    {
        #region Enums

        /// <summary>
        /// The three loop valve positions, named by each screen and process in its own words;
        /// names of one position share its value. The values are those of TwoWayValvePositions.
        /// </summary>
        public enum LoopValvePositions
        {
            ERROR = 0,
            POSITION_1 = 1,
            POSITION_2 = 2,
            POSITION_3 = 3,
            Position1 = POSITION_1,
            Position2 = POSITION_2,
            Position3 = POSITION_3,
            Inject = POSITION_1,
            INJECT = POSITION_1,
            ELUTE = POSITION_1,
            LIQUID_LOOP = POSITION_1,
            Backflush = POSITION_2,
            Bypass = POSITION_2,
            OPEN = POSITION_2,
            PRESSURIZE = POSITION_2,
            InjectingGas = POSITION_2,
            Load = POSITION_3,
            LOAD = POSITION_3,
            GAS_PURGE = POSITION_3
        }

        #endregion

        #region Fields

        private const double VOLTAGE_CAP = 4.97;
        private const double VOLTAGE_WINDOW = 0.07;
        private const double LOOP_OFF_VOLTAGE = VOLTAGE_CAP / 2;

        /// <summary>
        /// The Unicard 7 components the models use, republished by Refresh.
        /// </summary>
        private static readonly string[] _ComponentNames =
        {
            "RotaryValve", "TransferLine", "Sample", "Cryofocuser",
            "ThreeWayValve", "CryoValve", "PressurizeValve", "BackFlushControlValve", "GCSplitValve", "TwoPositionA", "TwoPositionB",
            "P1", "P2", "Stream", "Loop", "IsGCReadyA", "IsGCReadyB", "GCOut1", "IsSequenceRunning", "IsPressurizingCanister"
        };

        private readonly SixteenPortValveController _StreamValve;
        private readonly TwoWayValveControllerBase _TwoWayValve;
        private readonly ValveControllerType _TwoWayValveType;

        #endregion

        #region Constructors

        public Instrument7032D(RotaryInstrumentParametersBase parameters)
            : base(parameters)
        {
            TemperatureZones = new E7032DTemperatureZones(this);
            Valves = new E7032DValves(this, TemperatureZones.Cryofocuser);
            PressureSensors = new E7032DPressureSensors(this);
            VoltageSensors = new E7032DVoltageSensors(this);
            GCController = new E7032DGCController(this);
            LEDs = new E7032DLEDs(this);

            SetGCReadyContactType(GetGCReadyContactType(parameters.GCType));
            SetCommFailCountThreshold(parameters.CommFailCountThreshold);

            var streamController = new IMSController(parameters.EventAggregator, InstrumentType.E7032D, parameters.StreamValveComport, "IMSStreamController");
            _StreamValve = (SixteenPortValveController)ValveControllerFactory.CreateOneWayValveController(
                ValveParametersFactory.Create(ValveControllerType.SixteenPort, streamController, name: "Stream", logDirectory: parameters.LogDirectory));
            RotaryPositions = new SixteenPortPositionCollection();
            RotaryPositions.SetPositions(DefaultSixteenPortPositions.Positions);
            RotaryPositions.SetUnknownPosition(DefaultSixteenPortPositions.UnknownPosition);

            _TwoWayValveType = parameters.TwoWayValveType;
            _TwoWayValve = CreateTwoWayValve(parameters);

            Start();
        }

        #endregion

        #region Properties

        public E7032DGCController GCController { get; }

        public E7032DLEDs LEDs { get; }

        public E7032DPressureSensors PressureSensors { get; }

        public E7032DTemperatureZones TemperatureZones { get; }

        public E7032DValves Valves { get; }

        public E7032DVoltageSensors VoltageSensors { get; }

        /// <summary>
        /// Stream valve positions by encoder voltage; a voltage between windows is Unknown.
        /// </summary>
        public SixteenPortPositionCollection RotaryPositions { get; }

        /// <summary>
        /// The configured comport, whether or not it opened.
        /// </summary>
        public byte IMSStreamComport => _StreamValve.Comport;

        /// <summary>
        /// 0 when the loop valve has no IMS controller.
        /// </summary>
        public byte TwoWayValveComport => _TwoWayValve?.Comport ?? 0;

        public string StreamSelectStatusMessage => _StreamValve.StatusMessage;

        public string LoopValveStatusMessage => _TwoWayValve?.StatusMessage ?? string.Empty;

        public int TwoWayValveStepsPerFullRotation => _TwoWayValve?.StepsPerFullRotation ?? 0;

        public int TwoWayValveBackLashOffset => _TwoWayValve?.BackLashOffset ?? 0;

        #endregion

        #region Methods

        /// <summary>
        /// The loop valve position read from its encoder voltage. An MX valve reports the position
        /// its two outputs select; with no loop valve the position is ERROR.
        /// </summary>
        public LoopValvePositions GetLoopValvePosition()
        {
            if (_TwoWayValve != null)
                return (LoopValvePositions)_TwoWayValve.GetPosition(VoltageSensors.Loop.Value);

            if (_TwoWayValveType != ValveControllerType.MX)
                return LoopValvePositions.ERROR;

            if (Valves.TwoPositionA == Valves.TwoPositionB)
                return Valves.TwoPositionA ? LoopValvePositions.ERROR : LoopValvePositions.POSITION_2;

            return Valves.TwoPositionA ? LoopValvePositions.POSITION_1 : LoopValvePositions.POSITION_3;
        }

        public double? GetTwoWayTargetVoltage(LoopValvePositions position) =>
            _TwoWayValve?.GetTargetVoltage((TwoWayValvePositions)position);

        /// <summary>
        /// One poll of a loop valve move: true once the valve is there, false while it moves; it
        /// throws RotaryValveException when the attempts are used up. An MX valve switches its
        /// outputs at once; with no loop valve there is nothing to move.
        /// </summary>
        public bool SetTwoWayPositionAndGetSuccess(LoopValvePositions position)
        {
            if (_TwoWayValve != null)
                return _TwoWayValve.MoveThenPollForSuccess((TwoWayValvePositions)position, VoltageSensors.Loop.Value);

            if (_TwoWayValveType == ValveControllerType.MX)
            {
                Valves.TwoPositionA = position == LoopValvePositions.POSITION_1;
                Valves.TwoPositionB = position == LoopValvePositions.POSITION_3;
            }

            return true;
        }

        /// <summary>
        /// One poll of a stream select move, as SetTwoWayPositionAndGetSuccess. The three-way valve
        /// is set to the position's side unless setThreeWayValve is false (diagnostics turn only
        /// the 16-port valve).
        /// </summary>
        public bool SetStreamPositionAndGetSuccess(E7032Positions position, bool setThreeWayValve = true)
        {
            var port = E7032PositionsConverter.GetStreamPort(position);
            if (port == 0)
                throw new ArgumentOutOfRangeException(nameof(position), "No stream position selected.");

            if (setThreeWayValve)
                Valves.ThreeWayValve = E7032PositionsConverter.GetThreeWayValveState(position);

            var target = RotaryPositions.GetPosition(SixteenPortValvePositionsConverter.GetPositionFromInt32(port));
            return _StreamValve.MoveThenPollForSuccess(target, VoltageSensors.Stream.Value);
        }

        /// <summary>
        /// Clears the attempt counts, cycle timers and status messages of both valves before a new
        /// move.
        /// </summary>
        public void ResetRotaryValveCounters()
        {
            _StreamValve.Reset();
            _TwoWayValve?.Reset();
        }

        public void SetTwoWayStepsPerFullRevolution(int steps) => _TwoWayValve?.SetStepsPerFullRevolution(steps);

        public void SetTwoWayBackLashOffset(int offset) => _TwoWayValve?.SetBackLashOffset(offset);

        public void SetTwoWayRunCurrent(byte current) => _TwoWayValve?.SetRunCurrent(current);

        public void MoveTwoWayValveXSteps(int steps) => _TwoWayValve?.MoveValveXSteps(steps);

        public void MoveTwoWayFullRotation() => _TwoWayValve?.MoveValveXSteps(_TwoWayValve.StepsPerFullRotation);

        /// <summary>
        /// Turns the 16-port stream select valve by a number of steps.
        /// </summary>
        public void GoSteps7016(int steps) => _StreamValve.MoveValveXSteps(steps);

        public void MoveStreamSelectFullRotation() => _StreamValve.MoveValveXSteps(_StreamValve.StepsPerFullRotation);

        /// <summary>
        /// Switches the over-temperature trip of the mini-can heater zone.
        /// </summary>
        public void SetSampleIsSafetyEnabled(bool value)
        {
            ConfigureTemperatureZone(nameof(TemperatureZones.Sample)).IsSafetyEnabled = value;
        }

        /// <summary>
        /// Republishes the board's link state, every component and both valve controllers' link
        /// state, so newly built views start from the current values.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            foreach (var name in _ComponentNames)
                RefreshComponent(name);
            _StreamValve.Refresh();
            _TwoWayValve?.Refresh();
        }

        private static ContactType GetGCReadyContactType(GCType gcType)
        {
            switch (gcType)
            {
                case GCType.Ice:
                    return ContactType.IsClosedWhenGCIsReady;
                default:
                    return ContactType.IsOpenWhenGCIsReady;
            }
        }

        /// <summary>
        /// An IMS controller for the 8- and 10-port loop valves; MX and no valve have none. The
        /// three positions sit half a port apart (22.5 or 18 degrees) either side of mid-scale,
        /// each with a window of +/- 0.07 V, so neighbours are under 0.4 V apart and the ends at
        /// least 0.4 V apart, as the two-way calibration's short and long moves need. Steps and backlash are the calibration defaults until
        /// the saved calibration is applied.
        /// </summary>
        private static TwoWayValveControllerBase CreateTwoWayValve(RotaryInstrumentParametersBase parameters)
        {
            double positionSpacing;
            switch (parameters.TwoWayValveType)
            {
                case ValveControllerType.TwoWayEightPort:
                    positionSpacing = VOLTAGE_CAP / 16;
                    break;
                case ValveControllerType.TwoWayTenPort:
                    positionSpacing = VOLTAGE_CAP / 20;
                    break;
                default:
                    return null;
            }

            var controller = new IMSController(parameters.EventAggregator, InstrumentType.E7032D, parameters.TwoWayValveComport, "IMSLoopController");
            var valveParameters = new TwoWayValveParametersModel("Loop", controller, parameters.LogDirectory)
            {
                MaxAttemptsCount = 4,
                AttemptDelay = TimeSpan.FromSeconds(5),
                StepsPerFullRotation = 725000,
                VoltageCap = VOLTAGE_CAP,
                BackLashOffset = 10000,
                UpperVoltageName = "Position 1",
                LowerVoltageName = "Position 3",
                TargetUpper = LOOP_OFF_VOLTAGE + positionSpacing,
                UpperFlowVoltage = LOOP_OFF_VOLTAGE + positionSpacing - VOLTAGE_WINDOW,
                UpperStallVoltage = LOOP_OFF_VOLTAGE + positionSpacing + VOLTAGE_WINDOW,
                TargetOff = LOOP_OFF_VOLTAGE,
                UpperOffVoltage = LOOP_OFF_VOLTAGE + VOLTAGE_WINDOW,
                LowerOffVoltage = LOOP_OFF_VOLTAGE - VOLTAGE_WINDOW,
                TargetLower = LOOP_OFF_VOLTAGE - positionSpacing,
                LowerFlowVoltage = LOOP_OFF_VOLTAGE - positionSpacing + VOLTAGE_WINDOW,
                LowerStallVoltage = LOOP_OFF_VOLTAGE - positionSpacing - VOLTAGE_WINDOW
            };

            if (parameters.TwoWayValveType == ValveControllerType.TwoWayEightPort)
                return new TwoWayEightPortValveController(valveParameters);

            return new TwoWayTenPortValveController(valveParameters);
        }

        #endregion
    }
}
