using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.SL2.Controllers;
using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D
{
    /// <summary>
    /// The pressure inputs of Unicard 7, looked up once by component name.
    /// </summary>
    public class E7032DPressureSensors : I7032DPressureSensors
    {
        #region Constructors

        public E7032DPressureSensors(UnicardController unicard)
        {
            P1 = unicard.GetPressureSensor(nameof(P1));
            P2 = unicard.GetPressureSensor(nameof(P2));
        }

        #endregion

        #region Properties

        public ICalibration<double> P1 { get; }

        public ICalibration<double> P2 { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Copies each sensor's live gain and zero into its editable setpoints.
        /// </summary>
        public void LoadAllCalibrationSetpoints()
        {
            P1?.LoadCalibrationSetpoints();
            P2?.LoadCalibrationSetpoints();
        }

        /// <summary>
        /// Makes each sensor's edited setpoints its live gain and zero; saving is a separate call.
        /// </summary>
        public void ApplyAllCalibrationSetpoints()
        {
            P1?.ApplyCalibrationSetpoints();
            P2?.ApplyCalibrationSetpoints();
        }

        #endregion
    }
}
