/*
 * Bindable, clonable rotary valve calibration values. The setters clamp input into fixed ranges
 * before storing it and raising change notification. SetDefaultValues loads standard values, and
 * ShallowClone copies all three fields.
 */
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using Prism.Mvvm;
using Ralsavel.Infrastructure.Constants;

namespace Ralsavel.Modules.TwoWayValveCalibration
{
    public sealed class RotaryValveCalibrationData : BindableBase, IFileModel<RotaryValveCalibrationData>, IShallowCloneable<RotaryValveCalibrationData>, IRotaryValveCalibrationData
    {
        private int _MovementOffset;
        private byte? _RunCurrent;
        private int _StepsPerRotation;

        public int MovementOffset
        {
            get => _MovementOffset;
            set => SetProperty(ref _MovementOffset, value);
        }

        public byte? RunCurrent
        {
            get => _RunCurrent;
            set
            {
                // A non-null value is clamped to 20..90, e.g. 100 stores 90 and 5 stores 20, while
                // null is stored unchanged.
                byte? newValue = value;

                if (newValue.HasValue)
                {
                    if (newValue.Value > 90)
                        newValue = 90;

                    if (newValue.Value < 20)
                        newValue = 20;
                }

                SetProperty(ref _RunCurrent, newValue);
            }
        }

        public int StepsPerRotation
        {
            get => _StepsPerRotation;
            set
            {
                // Clamped to 600000..1325000, so 2000000 stores 1325000 and 0 stores 600000. A new
                // instance still holds 0 until a value or the defaults are set, because the field
                // itself starts unclamped.
                int newValue = value;
                if (newValue > 1325000)
                    newValue = 1325000;

                if (newValue < 600000)
                    newValue = 600000;

                SetProperty(ref _StepsPerRotation, newValue);
            }
        }

        public void SetDefaultValues()
        {
            StepsPerRotation = 725000;
            MovementOffset = 10000;
            // RUN_CURRENT passes through the setter, so it too ends up within 20..90.
            RunCurrent = AppConstants.RUN_CURRENT;
        }

        public RotaryValveCalibrationData ShallowClone() => MemberwiseClone() as RotaryValveCalibrationData;
    }
}
