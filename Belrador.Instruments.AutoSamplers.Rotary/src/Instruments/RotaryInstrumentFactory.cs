using System;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
using Belrador.SL2.Controllers;

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments
{
    /// <summary>
    /// Builds the instrument for the configured inlet type.
    /// </summary>
    public static class RotaryInstrumentFactory
    {
        /// <summary>
        /// The returned instrument has started its board cycle. isPrimary tells whether the inlet is
        /// the first of several on one system; a 7032D runs alone, so it changes nothing there.
        /// </summary>
        public static UnicardController Create(RotaryInstrumentParametersBase parameters, bool isPrimary)
        {
            switch (parameters.InletType)
            {
                case RotaryInletTypes.FiveTwoZero:
                    return new Instrument7032D(parameters);

                default:
                    throw new NotSupportedException($"No instrument for inlet type {parameters.InletType}.");
            }
        }
    }
}
