using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.SL2.Controllers;
using Belrador.SL2.Interfaces;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D
{
    /// <summary>
    /// The heated zones of Unicard 7, looked up once by component name.
    /// </summary>
    public class E7032DTemperatureZones : I7032DTemperatureZones
    {
        #region Constructors

        public E7032DTemperatureZones(UnicardController unicard)
        {
            RotaryValve = unicard.GetTemperatureZone(nameof(RotaryValve));
            TransferLine = unicard.GetTemperatureZone(nameof(TransferLine));
            Sample = unicard.GetTemperatureZone(nameof(Sample));
            Cryofocuser = unicard.GetTemperatureZone(nameof(Cryofocuser));
        }

        #endregion

        #region Properties

        public ITemperatureZone<double> RotaryValve { get; }

        public ITemperatureZone<double> TransferLine { get; }

        public ITemperatureZone<double> Sample { get; }

        public ITemperatureZone<double> Cryofocuser { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Copies each zone's live gain and zero into its editable setpoints.
        /// </summary>
        public void LoadAllCalibrationSetpoints()
        {
            foreach (var zone in new[] { RotaryValve, TransferLine, Sample, Cryofocuser })
                zone?.LoadCalibrationSetpoints();
        }

        /// <summary>
        /// Makes each zone's edited setpoints its live gain and zero; saving is a separate call.
        /// </summary>
        public void ApplyAllCalibrationSetpoints()
        {
            foreach (var zone in new[] { RotaryValve, TransferLine, Sample, Cryofocuser })
                zone?.ApplyCalibrationSetpoints();
        }

        #endregion
    }
}
