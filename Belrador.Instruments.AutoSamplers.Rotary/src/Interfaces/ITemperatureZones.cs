namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces
{
    /// <summary>
    /// Marks a set of an inlet's temperature zones; the zones themselves are named by the
    /// instrument's own interface (e.g. I7032DTemperatureZones).
    /// </summary>
    public interface ITemperatureZones
    {
    }
}
