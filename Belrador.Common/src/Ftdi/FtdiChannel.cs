namespace Belrador.Ftdi
{
    /// <summary>
    /// The four channels of an FTDI USB-serial chip; each board or controller of an instrument
    /// sits on one of them.
    /// </summary>
    public enum FtdiChannel
    {
        Channel_A = 0,
        Channel_B = 1,
        Channel_C = 2,
        Channel_D = 3
    }
}
