namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    /// <summary>
    /// Outputs that are not board valves: the inject gas "valve" is the cryofocuser heater run at
    /// full power.
    /// </summary>
    public interface I7032DAnalogOuts
    {
        bool InjectGasValve { get; }
    }
}
