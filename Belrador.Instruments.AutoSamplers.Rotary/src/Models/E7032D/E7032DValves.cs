using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.SL2.Controllers;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D
{
    /// <summary>
    /// The valves of Unicard 7: solenoids and two-position outputs by component name, and the
    /// inject gas "valve", which is the cryofocuser heated without limit (setpoint double.MaxValue,
    /// full heater power).
    /// </summary>
    public class E7032DValves : I7032DValves, I7032DAnalogOuts
    {
        #region Fields

        private readonly ITemperatureZone<double> _Cryofocuser;
        private readonly IComponentSetValue<bool> _ThreeWayValve;
        private readonly IComponentSetValue<bool> _CryoValve;
        private readonly IComponentSetValue<bool> _PressurizeValve;
        private readonly IComponentSetValue<bool> _BackFlushControlValve;
        private readonly IComponentSetValue<bool> _GCSplitValve;
        private readonly IComponentSetValue<bool> _TwoPositionA;
        private readonly IComponentSetValue<bool> _TwoPositionB;

        #endregion

        #region Constructors

        public E7032DValves(UnicardController unicard, ITemperatureZone<double> cryofocuser)
        {
            _Cryofocuser = cryofocuser;
            _ThreeWayValve = unicard.GetSolenoid(nameof(ThreeWayValve));
            _CryoValve = unicard.GetSolenoid(nameof(CryoValve));
            _PressurizeValve = unicard.GetSolenoid(nameof(PressurizeValve));
            _BackFlushControlValve = unicard.GetSolenoid(nameof(BackFlushControlValve));
            _GCSplitValve = unicard.GetSolenoid(nameof(GCSplitValve));
            _TwoPositionA = unicard.GetTwoPosValve(nameof(TwoPositionA));
            _TwoPositionB = unicard.GetTwoPosValve(nameof(TwoPositionB));
        }

        #endregion

        #region Properties

        public bool ThreeWayValve
        {
            get => _ThreeWayValve?.Value ?? false;
            set => _ThreeWayValve?.SetValue(value);
        }

        public bool CryoValve
        {
            get => _CryoValve?.Value ?? false;
            set => _CryoValve?.SetValue(value);
        }

        public bool PressurizeValve
        {
            get => _PressurizeValve?.Value ?? false;
            set => _PressurizeValve?.SetValue(value);
        }

        public bool BackFlushControlValve
        {
            get => _BackFlushControlValve?.Value ?? false;
            set => _BackFlushControlValve?.SetValue(value);
        }

        public bool GCSplitValve
        {
            get => _GCSplitValve?.Value ?? false;
            set => _GCSplitValve?.SetValue(value);
        }

        /// <summary>
        /// Two-position outputs; Instrument7032D drives them for the MX loop valve.
        /// </summary>
        public bool TwoPositionA
        {
            get => _TwoPositionA?.Value ?? false;
            internal set => _TwoPositionA?.SetValue(value);
        }

        public bool TwoPositionB
        {
            get => _TwoPositionB?.Value ?? false;
            internal set => _TwoPositionB?.SetValue(value);
        }

        /// <summary>
        /// Open while the cryofocuser setpoint is double.MaxValue. Closing turns its heater off.
        /// </summary>
        public bool InjectGasValve
        {
            get => _Cryofocuser != null && _Cryofocuser.Setpoint == double.MaxValue;
            set
            {
                if (_Cryofocuser == null) return;
                if (value)
                {
                    _Cryofocuser.Controller.SetSetpoint(double.MaxValue);
                    _Cryofocuser.Controller.SetHeaterMax(byte.MaxValue);
                }
                else if (InjectGasValve)
                {
                    _Cryofocuser.Controller.TurnOffHeater(0d);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Closes the solenoids and the inject gas valve. The two-position outputs hold the MX loop
        /// valve's position and stay as they are.
        /// </summary>
        public void TurnOffAllValves()
        {
            ThreeWayValve = false;
            CryoValve = false;
            PressurizeValve = false;
            BackFlushControlValve = false;
            GCSplitValve = false;
            InjectGasValve = false;
        }

        #endregion
    }
}
