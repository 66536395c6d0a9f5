/*
 * Immutable record of the fitted inlet type, the override flag and the three controller comports,
 * all set once by the constructor and read through get-only properties.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Enums;

namespace Belrador.Instruments.AutoSamplers.Rotary.Configuration
{
    /// <summary>
    /// Which inlet is fitted and the comports its three controllers were given in the override
    /// settings.
    /// </summary>
    public class ConfigurationItem
    {
        #region Constructors

        /// <summary>
        /// Every value is stored exactly as given, with no range or consistency check.
        /// </summary>
        public ConfigurationItem(RotaryInletTypes inletType, bool isOverrideEnabled, byte unicardComport, byte streamValveComport, byte loopValveComport)
        {
            InletType = inletType;
            IsOverrideEnabled = isOverrideEnabled;
            UnicardComport = unicardComport;
            StreamValveComport = streamValveComport;
            LoopValveComport = loopValveComport;
        }

        #endregion

        #region Properties

        public RotaryInletTypes InletType { get; }

        /// <summary>
        /// Only records the flag; the three comports are stored whether or not it is set.
        /// </summary>
        public bool IsOverrideEnabled { get; }

        public byte UnicardComport { get; }

        public byte StreamValveComport { get; }

        public byte LoopValveComport { get; }

        #endregion
    }
}
