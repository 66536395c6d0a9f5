namespace Belrador.SL2.Extensions
{
    /// <summary>
    /// Bit access by 1-based channel, as the SL2 frames pack their on/off channels.
    /// </summary>
    public static class BitExtensions
    {
        /// <summary>
        /// The state of channel (1-8) in value; channels outside 1-8 read false.
        /// </summary>
        public static bool GetChannel(this byte value, byte channel)
        {
            return channel >= 1 && channel <= 8 && (value & (1 << (channel - 1))) != 0;
        }

        /// <summary>
        /// Value with channel (1-8) set to state; channels outside 1-8 leave it unchanged.
        /// </summary>
        public static byte SetChannel(this byte value, byte channel, bool state)
        {
            if (channel < 1 || channel > 8)
                return value;
            var mask = (byte)(1 << (channel - 1));
            return (byte)(state ? value | mask : value & ~mask);
        }
    }
}
