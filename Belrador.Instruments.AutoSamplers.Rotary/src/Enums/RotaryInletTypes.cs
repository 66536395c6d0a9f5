namespace Belrador.Instruments.AutoSamplers.Rotary.Enums
{
    /// <summary>
    /// The rotary inlet models RotaryInstrumentFactory can build.
    /// </summary>
    public enum RotaryInletTypes
    {
        /// <summary>
        /// The 7032D inlet, built as Instrument7032D.
        /// </summary>
        FiveTwoZero
    }
}
