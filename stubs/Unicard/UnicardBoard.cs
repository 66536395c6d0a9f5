// Stand-in for the Unicard 7 I/O board at the far end of the SL2 serial line.
using System;
using System.Collections.Generic;
using Belrador.SL2.Extensions;
using Belrador.SL2.Lib;
using Belrador.SL2.Protocols;

namespace Unicard.Board
{
    /// <summary>
    /// Stands in for the Unicard I/O board at the far end of the serial line (Belrador.SL2's
    /// RS232): it attaches itself in place of port "COM" + comport, takes the host's SL2 frames and
    /// answers each with a board frame (the format is documented on ProcessUnicard).
    /// <para>Each host frame: a zone whose heater bit is on warms by 2 degC; with the bit
    /// off it cools by CoolingPerFrame, not below Ambient. The outputs received are kept (read them
    /// with Solenoid, Heater, LED, ...). GC inputs, analog input voltages (pressures, encoder
    /// voltages) and temperatures are what the test sets. While IsAnswering is false the board
    /// stays silent.</para>
    /// </summary>
    public sealed class UnicardBoard : ISerialLine, IDisposable
    {
        private const double HeatingPerFrame = 2;
        private readonly object _Lock = new object();
        private readonly byte _BoardNumber;
        private readonly byte _Comport;
        private readonly List<byte> _FromHost = new List<byte>();
        private readonly List<byte> _ToHost = new List<byte>();
        private readonly double[] _Temperatures = new double[8];
        private readonly double[] _AnalogIns = new double[8];
        private byte[] _Outputs = new byte[ProcessUnicard.OutputPayloadLength];
        private byte _GCIns;

        public UnicardBoard(byte boardNumber, byte comport)
        {
            _BoardNumber = boardNumber;
            _Comport = comport;
            for (var i = 0; i < _Temperatures.Length; i++)
                _Temperatures[i] = Ambient;
            RS232.Attach(comport, this);
        }

        public double Ambient { get; } = 25;

        public double CoolingPerFrame { get; set; } = 0.2;

        public bool IsAnswering { get; set; } = true;

        #region Inputs set by the test
        public void SetTemperature(int channel, double degC)
        {
            lock (_Lock) _Temperatures[channel - 1] = degC;
        }

        public double GetTemperature(int channel)
        {
            lock (_Lock) return _Temperatures[channel - 1];
        }

        public void SetAnalogIn(int channel, double volts)
        {
            lock (_Lock) _AnalogIns[channel - 1] = volts;
        }

        /// <summary>
        /// Closes (true) or opens the contact of a GC input.
        /// </summary>
        public void SetGCIn(int channel, bool isClosed)
        {
            lock (_Lock) _GCIns = _GCIns.SetChannel((byte)channel, isClosed);
        }
        #endregion

        #region Outputs last received from the host
        public bool Solenoid(int channel) => channel > 8 ? Bit(1, channel - 8) : Bit(0, channel);

        public bool TwoPosValve(int channel) => Bit(2, channel);

        public bool LED(int channel) => Bit(3, channel);

        public bool GCOut(int channel) => Bit(4, channel);

        public bool Heater(int channel) => Bit(5, channel);

        public bool LinkActive => Bit(7, 1);
        #endregion

        #region Serial line
        void ISerialLine.Open()
        {
        }

        void ISerialLine.Close()
        {
        }

        byte[] ISerialLine.ReadAvailable()
        {
            lock (_Lock)
            {
                var bytes = _ToHost.ToArray();
                _ToHost.Clear();
                return bytes;
            }
        }

        void ISerialLine.Write(byte[] data)
        {
            lock (_Lock)
            {
                _FromHost.AddRange(data);
                while (ProcessUnicard.TryTakeFrame(_FromHost, _BoardNumber, ProcessUnicard.OutputPayloadLength, out var payload))
                {
                    _Outputs = payload;
                    UpdateTemperatures();
                    if (IsAnswering)
                        _ToHost.AddRange(ProcessUnicard.BuildFrame(_BoardNumber, BuildInput()));
                }
            }
        }
        #endregion

        public void Dispose()
        {
            RS232.Detach(_Comport);
        }

        private void UpdateTemperatures()
        {
            for (var i = 0; i < _Temperatures.Length; i++)
            {
                if (_Outputs[5].GetChannel((byte)(i + 1)))
                    _Temperatures[i] += HeatingPerFrame;
                else
                    _Temperatures[i] = Math.Max(Ambient, _Temperatures[i] - CoolingPerFrame);
            }
        }

        private byte[] BuildInput()
        {
            var payload = new byte[ProcessUnicard.InputPayloadLength];
            for (var i = 0; i < 8; i++)
            {
                WriteUInt16(payload, ProcessUnicard.ThermocoupleOffset + 2 * i, (ushort)(short)Math.Round(_Temperatures[i] * 10));
                WriteUInt16(payload, ProcessUnicard.AnalogInOffset + 2 * i, (ushort)Math.Round(_AnalogIns[i] * 1000));
            }
            payload[ProcessUnicard.GCInOffset] = _GCIns;
            return payload;
        }

        private static void WriteUInt16(byte[] data, int offset, ushort value)
        {
            data[offset] = (byte)value;
            data[offset + 1] = (byte)(value >> 8);
        }

        private bool Bit(int index, int channel) => Output(index).GetChannel((byte)channel);

        private byte Output(int index)
        {
            lock (_Lock) return _Outputs[index];
        }
    }
}
