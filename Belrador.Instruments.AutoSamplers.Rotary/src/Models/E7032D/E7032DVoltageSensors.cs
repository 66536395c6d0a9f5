using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.SL2.Controllers;
using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D
{
    /// <summary>
    /// The rotary valve encoder inputs of Unicard 7, looked up once by component name.
    /// </summary>
    public class E7032DVoltageSensors : I7032DVoltageSensors
    {
        #region Constructors

        public E7032DVoltageSensors(UnicardController unicard)
        {
            Stream = unicard.GetVoltageSensor(nameof(Stream));
            Loop = unicard.GetVoltageSensor(nameof(Loop));
        }

        #endregion

        #region Properties

        public ICalibration<double> Stream { get; }

        public ICalibration<double> Loop { get; }

        #endregion
    }
}
