namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// The configuration face of an analog input; its calibration comes from the board file.
    /// </summary>
    public interface IAnalogInConfig
    {
    }
}
