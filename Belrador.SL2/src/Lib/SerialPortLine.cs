/*
 * Wraps a System.IO.Ports.SerialPort as the ISerialLine that RS232 opens when no line is attached
 * for its comport. It fixes the port settings and returns only the bytes already waiting on each
 * read.
 */
using System.IO.Ports;

namespace Belrador.SL2.Lib
{
    /// <summary>
    /// A serial port at 38400 baud, 8 data bits, no parity, 1 stop bit.
    /// </summary>
    internal sealed class SerialPortLine : ISerialLine
    {
        private readonly SerialPort _Port;

        public SerialPortLine(string portName)
        {
            _Port = new SerialPort(portName, 38400, Parity.None, 8, StopBits.One);
        }

        public void Open()
        {
            _Port.Open();
            // Dropping what was left in both buffers before the open makes the first read see only
            // new traffic.
            _Port.DiscardInBuffer();
            _Port.DiscardOutBuffer();
        }

        public byte[] ReadAvailable()
        {
            var buffer = new byte[_Port.BytesToRead];
            var count = _Port.Read(buffer, 0, buffer.Length);
            // Read can return fewer bytes than BytesToRead reported, so the array is then cut down
            // to count.
            if (count == buffer.Length)
                return buffer;
            var result = new byte[count];
            System.Array.Copy(buffer, result, count);
            return result;
        }

        public void Write(byte[] data)
        {
            _Port.Write(data, 0, data.Length);
        }

        public void Close()
        {
            _Port.Close();
        }
    }
}
