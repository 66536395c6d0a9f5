using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using Belrador.Logging;
using Belrador.SL2.Protocols;

namespace Belrador.SL2.Lib
{
    /// <summary>
    /// The serial link of one board, port "COM" + Comport (0: no link, nothing is opened). Open
    /// opens the port only if the system lists it. Read, GetInput, Write and RetryConnection run on
    /// the controller's 400 ms timer thread, so they never throw: a port error is logged (once
    /// until a different error comes) to the error log directory and the link is left closed.
    /// <para>A line attached for the comport is opened instead of the serial port.</para>
    /// </summary>
    public sealed class RS232 : IDisposable
    {
        #region Fields
        private static readonly Dictionary<byte, ISerialLine> _AttachedLines = new Dictionary<byte, ISerialLine>();
        private readonly List<byte> _Buffer = new List<byte>();
        private readonly byte _BoardNumber;
        private readonly string _ErrorLogDirectory;
        private ISerialLine _Line;
        private byte[] _Input;
        private string _LastError;
        #endregion

        #region Constructor
        public RS232(byte boardNumber, byte comport, string errorLogDirectory)
        {
            _BoardNumber = boardNumber;
            Comport = comport;
            _ErrorLogDirectory = errorLogDirectory;
        }
        #endregion

        #region Properties
        public byte Comport { get; }
        #endregion

        #region Attached Lines
        /// <summary>
        /// Puts line in place of serial port "COM" + comport for the links opened after this call.
        /// </summary>
        internal static void Attach(byte comport, ISerialLine line)
        {
            lock (_AttachedLines) _AttachedLines[comport] = line;
        }

        internal static void Detach(byte comport)
        {
            lock (_AttachedLines) _AttachedLines.Remove(comport);
        }
        #endregion

        #region Methods
        public void Open()
        {
            if (Comport == 0)
                return;
            try
            {
                ISerialLine line;
                lock (_AttachedLines) _AttachedLines.TryGetValue(Comport, out line);
                var portName = "COM" + Comport;
                if (line == null && SerialPort.GetPortNames().Contains(portName))
                    line = new SerialPortLine(portName);
                if (line == null)
                {
                    LogError($"{portName} is not present.");
                    return;
                }
                line.Open();
                _Line = line;
            }
            catch (Exception e)
            {
                LogError(e);
            }
        }

        /// <summary>
        /// Takes in what the board sent; true if a complete, valid board frame arrived since the
        /// last call (GetInput then returns its payload).
        /// </summary>
        public bool Read()
        {
            try
            {
                if (_Line == null)
                    return false;
                _Buffer.AddRange(_Line.ReadAvailable());
                if (!ProcessUnicard.TryTakeFrame(_Buffer, _BoardNumber, ProcessUnicard.InputPayloadLength, out var payload))
                    return false;
                _Input = payload;
                return true;
            }
            catch (Exception e)
            {
                LogError(e);
                return false;
            }
        }

        /// <summary>
        /// The payload of the last valid board frame; null until one arrived.
        /// </summary>
        public byte[] GetInput()
        {
            return _Input;
        }

        public void Write(byte[] frame)
        {
            try
            {
                _Line?.Write(frame);
            }
            catch (Exception e)
            {
                LogError(e);
            }
        }

        /// <summary>
        /// Closes the port and opens it again.
        /// </summary>
        public void RetryConnection()
        {
            Close();
            Open();
        }

        public void Dispose()
        {
            Close();
        }

        private void Close()
        {
            try
            {
                _Line?.Close();
            }
            catch (Exception e)
            {
                LogError(e);
            }
            _Line = null;
            _Buffer.Clear();
        }

        private void LogError(Exception e)
        {
            if (e.Message == _LastError)
                return;
            _LastError = e.Message;
            DebugLog.WriteToLog(_ErrorLogDirectory, e, $"Unicard{_BoardNumber}");
        }

        private void LogError(string message)
        {
            if (message == _LastError)
                return;
            _LastError = message;
            DebugLog.WriteToLog(_ErrorLogDirectory, message, $"Unicard{_BoardNumber}", false);
        }
        #endregion
    }
}
