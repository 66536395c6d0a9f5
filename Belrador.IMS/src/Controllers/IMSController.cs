/*
 * Wraps a port object (MForce) opened on a comport number and a state model (IMSModel), turning
 * typed commands into written buffers and received text into model updates. Change notifications
 * from both objects are re-raised under the same property names, and communication changes are
 * also published through Prism's event aggregator together with the filter. Polling is a flag:
 * Communicate sends the EX M1 query only while it is set, and each WriteCommand clears it for the
 * write and then restores it. GetDiagnosticsPRAL needs an open port with polling already off, and
 * returns whatever arrives over about one second.
 */
using Belrador.IMS.Enums;
using Belrador.IMS.Events;
using Belrador.IMS.Interfaces;
using Belrador.IMS.Models;
using Belrador.IMS.Protocols;
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace Belrador.IMS.Controllers
{
    public class IMSController : EventAggregatorBindableBase,
                                 IIMSCommunication
    {
        #region Fields

        private readonly IMSModel _IMS;
        private readonly MForce _MForce;
        /// <summary>
        /// Sent with each published communication event; it is null unless the aggregator
        /// constructor set it.
        /// </summary>
        private readonly string _Filter;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Attaches no handlers to either object and uses comport 0, so no change from them is
        /// forwarded.
        /// </summary>
        public IMSController()
            : base(null)
        {
            _IMS = new IMSModel();
            _MForce = new MForce(0);

            IsPolling = false;
        }

        /// <summary>
        /// The only constructor that starts with polling on and stores a filter.
        /// </summary>
        public IMSController(IEventAggregator eventAggregator, InstrumentType type, byte comport, string filter = "")
            : base(eventAggregator)
        {
            _IMS = new IMSModel();
            _IMS.PositionChanged += IMS_PositionChanged;
            _IMS.PropertyChanged += IMS_PropertyChanged;

            _MForce = new MForce(comport);
            _MForce.IsCommunicatingChanged += MForce_IsCommunicatingChanged;
            _MForce.PropertyChanged += MForce_PropertyChanged;

            IsPolling = true;

            _Filter = filter;
        }

        public IMSController(byte comport)
            : base(null)
        {
            _IMS = new IMSModel();
            _IMS.PositionChanged += IMS_PositionChanged;
            _IMS.PropertyChanged += IMS_PropertyChanged;

            _MForce = new MForce(comport);
            _MForce.IsCommunicatingChanged += MForce_IsCommunicatingChanged;
            _MForce.PropertyChanged += MForce_PropertyChanged;

            IsPolling = false;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Throws unless the port is open and polling is off; after PR AL it sleeps in 50 ms steps
        /// until a second has passed, then returns all buffered text at once.
        /// </summary>
        public string GetDiagnosticsPRAL()
        {
            if (!_MForce.IsOpen)
                throw new Exception("Comport is closed.");

            if (IsPolling)
                throw new Exception("Controller is Polling.");

            // WriteCommand restores IsPolling when it finishes, so polling stays off while the
            // reply arrives.
            WriteCommand(IMSCommands.PR, IMSCommands.AL);

            var sw = Stopwatch.StartNew();
            var list = new List<int>();

            do
            {
                list.Add(_MForce.BytesToRead);
                Thread.Sleep(50);
            } while (sw.ElapsedMilliseconds < 1000);

            return _MForce.ReadExisting;
        }

        private void MForce_IsCommunicatingChanged(object sender, bool e)
        {
            RaisePropertyChanged("IsCommunicating");
            RaiseIMSCommunicationChanged();
        }

        private void IMS_PositionChanged(object sender, string e)
        {
            RaisePropertyChanged("Position");
        }

        private void RaiseIMSCommunicationChanged()
        {
            // EventAggregator is null when a comport-only constructor passed null to the base, and
            // the ?. then skips the publish.
            EventAggregator?.GetEvent<IMSCommunicationEvent>().Publish(new IMSCommunicationEventArgs(IsCommunicating, _Filter));
        }

        /// <summary>
        /// Re-announces the current communication state and position without touching the port.
        /// </summary>
        public void Refresh()
        {
            RaiseIMSCommunicationChanged();
            RaisePropertyChanged("Position");
        }

        #endregion Methods

        #region Event Handlers

        /// <summary>
        /// Both handlers re-raise the inner object's property name unchanged, so a binding on the
        /// controller sees the same names as one on the model or port.
        /// </summary>
        private void IMS_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        private void MForce_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        #endregion Event Handlers

        #region Properties

        public byte Comport => _MForce.Comport;

        public bool I1 => _IMS.I1;

        public bool I10 => _IMS.I10;

        public bool I11 => _IMS.I11;

        public bool I12 => _IMS.I12;

        public bool I2 => _IMS.I2;

        public bool I3 => _IMS.I3;

        public bool I4 => _IMS.I4;

        public int I5 => Convert.ToInt32(_IMS.I5);

        public bool I9 => _IMS.I9;

        public bool IsCommunicating => _MForce.IsCommunicating;

        public bool IsMoving => _IMS.IsMoving;

        /// <summary>
        /// Read by Communicate before each query and cleared around every WriteCommand.
        /// </summary>
        public bool IsPolling { get; set; }

        public int Position => Convert.ToInt32(_IMS.P);

        #endregion Properties

        #region COMMUNICATE / READ / WRITE

        /// <summary>
        /// While polling, drains and processes any pending reply before sending the next EX M1
        /// query, so each call handles the answer to the previous poll; with polling off the reply
        /// is left for whoever turned it off.
        /// </summary>
        public void Communicate()
        {
            // Everything buffered is handed to the model as one string before the next query goes
            // out.
            if (IsPolling && _MForce.IsOpen && _MForce.BytesToRead > 0)
                _IMS.Process(_MForce.ReadExisting, false);

            if (_MForce.IsOpen)
            {
                if (IsPolling)
                {
                    WriteCommand(IMSCommands.EX, "M1");
                }
                else
                {
                    Debug.WriteLine("waiting a poll cycle");
                }
            }
        }

        /// <summary>
        /// Clears IsPolling while writing and restores its earlier value afterwards, so a
        /// controller with polling off stays off. The 25 ms pause spaces out consecutive commands.
        /// </summary>
        public void WriteCommand(IMSCommands command, string value)
        {
            // Restoring the saved value rather than setting true keeps polling off for a caller
            // that had turned it off, as GetDiagnosticsPRAL requires.
            var wasPolling = IsPolling;
            IsPolling = false;

            try
            {
                if (_MForce.IsOpen)
                    Write(_IMS.ConvertToBuffer(command, value, appendCarriageReturn: true));
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }

            Thread.Sleep(25);

            IsPolling = wasPolling;
        }

        public void WriteCommand(IMSCommands command, IMSCommands value)
        {
            var wasPolling = IsPolling;
            IsPolling = false;

            try
            {
                if (_MForce.IsOpen)
                    Write(_IMS.ConvertToBuffer(command, Enum.GetName(typeof(IMSCommands), value), appendCarriageReturn: true));
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }

            Thread.Sleep(25);

            IsPolling = wasPolling;
        }

        public void SendExM1()
        {
            // Discarding stale input first means the text read 50 ms after the query comes from
            // this query, not an earlier poll.
            if (_MForce.IsOpen)
                _MForce.DiscardInBuffer();

            WriteCommand(IMSCommands.EX, "M1");

            Thread.Sleep(50);

            if (_MForce.IsOpen)
            {
                if (_MForce.BytesToRead >= 1)
                {
                    string readStr = _MForce.ReadExisting;

                    // A reply not starting with "EX M1" is read and dropped without updating the
                    // model.
                    if (readStr.StartsWith("EX M1"))
                    {
                        _IMS.Process(readStr, false);
                    }
                }
            }
        }

        private void Write(byte[] buffer)
        {
            try
            {
                if (_MForce.IsOpen)
                {
                    // Any buffer whose ASCII text contains MR marks the model as moving before it
                    // is sent; other commands leave IsMoving unchanged.
                    if (Encoding.ASCII.GetString(buffer).Contains("MR"))
                        _IMS.IsMoving = true;

                    _MForce.Write(buffer);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
        }

        #endregion COMMUNICATE / READ / WRITE
    }
}
