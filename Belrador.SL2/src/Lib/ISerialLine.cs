namespace Belrador.SL2.Lib
{
    /// <summary>
    /// The byte line RS232 talks over: a serial port, or a line attached in its place.
    /// </summary>
    internal interface ISerialLine
    {
        void Open();

        /// <summary>
        /// Returns the bytes received since the last call (none: an empty array); never blocks.
        /// </summary>
        byte[] ReadAvailable();

        void Write(byte[] data);

        /// <summary>
        /// Closes the line; it can be opened again.
        /// </summary>
        void Close();
    }
}
