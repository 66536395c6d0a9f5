/*
 * Drives a serial port at a fixed 38400 baud, 8 data bits, no parity and one stop bit. The
 * constructor opens it only when the COM number is above zero and names a port present on the
 * machine. Callers then read raw text and write strings (sent as ASCII) or byte arrays.
 * IsCommunicating becomes true only after the port has opened and both buffers are flushed. A
 * setup failure sets it false and raises CommunicationError if a handler is attached. Changes to
 * IsCommunicating go through Prism's SetProperty, which then raises IsCommunicatingChanged with
 * the new value.
 */
namespace Belrador.IMS.Protocols
{
    using System;
    using System.IO.Ports;
    using System.Linq;
    using System.Text;

    using Prism.Mvvm;

    public class MForce
        : BindableBase
    {
        /// <summary>
        /// COM number given to the constructor; 0 means no port is configured or opened.
        /// </summary>
        private byte _Comport;
        private bool _IsCommunicating;
        private SerialPort _SerialPort;

        public MForce(byte comport)
        {
            _Comport = comport;
            _SerialPort = new SerialPort();
            Initialize();
        }

        public event CommunicationErrorHandler CommunicationError;

        /// <summary>
        /// Returns 0 instead of throwing when SerialPort refuses the query, for example while the
        /// port is closed.
        /// </summary>
        public int BytesToRead
        {
            get
            {
                try
                {
                    return _SerialPort.BytesToRead;
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        public byte Comport
        {
            get { return _Comport; }
        }

        public bool IsCommunicating
        {
            get { return _IsCommunicating; }
            private set
            {
                // SetProperty stores the value and runs the callback only when it differs from the
                // current one, so assigning false twice raises IsCommunicatingChanged at most
                // once.
                SetProperty(ref _IsCommunicating, value, () => OnIsCommunicatingChanged());
            }
        }

        public event EventHandler<bool> IsCommunicatingChanged;

        private void RaiseIsCommunicatingChanged(bool value)
        {
            var handler = IsCommunicatingChanged;
            if (handler != null) handler(this, value);
        }

        private void OnIsCommunicatingChanged()
        {
            RaiseIsCommunicatingChanged(IsCommunicating);
        }

        public bool IsOpen
        {
            get { return _SerialPort.IsOpen; }
        }

        public string ReadExisting
        {
            get
            {
                return _SerialPort.ReadExisting();
            }
        }

        public void DiscardInBuffer()
        {
            _SerialPort.DiscardInBuffer();
        }

        /// <summary>
        /// Encoding.ASCII replaces characters outside 0 to 127 with '?', so the byte count always
        /// equals the string length.
        /// </summary>
        public void Write(string cmd)
        {
            var buffer = Encoding.ASCII.GetBytes(cmd);
            _SerialPort.Write(buffer, 0, buffer.Count());
        }

        public void Write(byte[] buffer)
        {
            _SerialPort.Write(buffer, 0, buffer.Count());
        }

        private void Initialize()
        {
            try
            {
                // A zero COM number leaves the port closed and IsCommunicating false, and raises
                // no error.
                if (_Comport > 0)
                {
                    var portName = string.Format("COM{0}", _Comport);
                    // For example, Comport 3 gives "COM3". If that name is not among the installed
                    // ports, the port stays closed without any error.
                    if (SerialPort.GetPortNames().Contains(portName))
                    {
                        _SerialPort.PortName = portName;
                        _SerialPort.BaudRate = 38400;
                        _SerialPort.Parity = Parity.None;
                        _SerialPort.DataBits = 8;
                        _SerialPort.StopBits = StopBits.One;
                        _SerialPort.Open();
                        // Clearing both buffers right after opening means the first read sees only
                        // bytes that arrive after the port opened.
                        _SerialPort.DiscardInBuffer();
                        _SerialPort.DiscardOutBuffer();
                        IsCommunicating = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any setup failure lands here, such as a port already in use or a rejected
                // setting. The event is raised only if a handler is attached.
                IsCommunicating = false;
                if (CommunicationError != null)
                    CommunicationError(this, ex);
            }
        }

        public delegate void CommunicationErrorHandler(object sender, Exception ex);
    }
}
