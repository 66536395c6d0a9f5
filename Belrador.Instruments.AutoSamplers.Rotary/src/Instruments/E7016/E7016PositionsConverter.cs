namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016
{
    using Belrador.Instruments.AutoSamplers.Rotary.Enums;

    /// <summary>
    /// Reads the stream valve position text ("1" to "16") as an E7016 port.
    /// </summary>
    public static class E7016PositionsConverter
    {
        /// <summary>
        /// Anything but 1 to 16 ("0", "Unknown", "Error") is Empty, the off position.
        /// </summary>
        public static E7016Positions GetE7016PositionFromString(string position)
        {
            if (int.TryParse(position, out int port) && port >= 1 && port <= 16)
                return (E7016Positions)port;

            return E7016Positions.Empty;
        }
    }
}
