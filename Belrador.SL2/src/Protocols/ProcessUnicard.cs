using System;
using System.Collections.Generic;
using Belrador.Common.Enums;
using Belrador.SL2.Extensions;
using Belrador.SL2.Lib;
using Belrador.SL2.Models;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SL2.Protocols
{
    /// <summary>
    /// The SL2 frames between the host and a Unicard board.
    /// <para>Every frame: STX (0x02), board number, payload length N, N payload bytes, LRC, ETX
    /// (0x03). LRC is the two's complement of the byte sum of board number, length and payload, so
    /// those bytes plus the LRC add up to 0 (mod 256). Multi-byte values are little-endian. Bit n-1
    /// of an on/off byte is channel n.</para>
    /// <para>Host frame (GetOutput), sent every cycle with the whole output state, N = 14:
    /// [0-1] solenoids 1-16 (inverted when IsSolenoidsInversed); [2] two-position valves 1-8
    /// (inverted when IsTwoPosValvesInversed); [3] LEDs 1-8; [4] GC outputs 1-8; [5] heater bits of
    /// zones 1-8 for this frame (software PWM from each zone's heater power); [6] MPOS bits 1-8
    /// (0 while MPOS bits are disabled); [7] flags, bit 0 = link active (sent once per
    /// SendLinkActive); [8-11] analog outputs 1-4 (0-255); [12-13] multi-position valves 1-2
    /// (position 0-255).</para>
    /// <para>Board frame (Process), N = 33: [0-15] thermocouples 1-8, int16 tenths of degC;
    /// [16-31] analog inputs 1-8, uint16 millivolts (pressure and voltage sensors share them);
    /// [32] GC inputs 1-8, 1 = contact closed.</para>
    /// <para>Readings go to the components uncalibrated (degC, V); each applies its gain and zero.
    /// A GC input reads ready when its contact is closed (GCReadyContactType IsClosedWhenGCIsReady,
    /// the default) or open (IsOpenWhenGCIsReady), inverted again when InverseGCReady is set.</para>
    /// </summary>
    public sealed class ProcessUnicard
    {
        #region Fields
        internal const byte STX = 0x02;
        internal const byte ETX = 0x03;
        internal const int OutputPayloadLength = 14;
        internal const int InputPayloadLength = 33;
        internal const int ThermocoupleOffset = 0;
        internal const int AnalogInOffset = 16;
        internal const int GCInOffset = 32;
        private const int MaxBufferLength = 4096;
        private readonly Unicard _Unicard;
        #endregion

        #region Constructor
        public ProcessUnicard(Unicard unicard)
        {
            _Unicard = unicard;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Hands the board frame's readings to the components. Does nothing unless a new frame
        /// was received (isDataReceived), so a stale or missing input changes nothing.
        /// </summary>
        public void Process(byte[] input, bool isDataReceived)
        {
            if (!isDataReceived || input == null || input.Length != InputPayloadLength)
                return;

            foreach (var zone in _Unicard.GetTemperatureZones())
                if (IsAnalogChannel(zone.Channel))
                    zone.SetReading((short)ReadUInt16(input, ThermocoupleOffset + 2 * (zone.Channel - 1)) / 10d);

            foreach (var analogIn in _Unicard.GetAnalogIns())
                SetAnalogReading(analogIn, input);
            foreach (var sensor in _Unicard.GetPressureSensors())
                SetAnalogReading(sensor, input);
            foreach (var sensor in _Unicard.GetVoltageSensors())
                SetAnalogReading(sensor, input);

            foreach (var gcIn in _Unicard.GetGCIns())
            {
                var isClosed = input[GCInOffset].GetChannel(gcIn.Channel);
                var isReady = _Unicard.GCReadyContactType == ContactType.IsClosedWhenGCIsReady ? isClosed : !isClosed;
                gcIn.SetValue(_Unicard.InverseGCReady ? !isReady : isReady);
            }
        }

        /// <summary>
        /// Builds the host frame from the current state of the outputs.
        /// </summary>
        public byte[] GetOutput()
        {
            var payload = new byte[OutputPayloadLength];
            foreach (var solenoid in _Unicard.GetSolenoids())
            {
                var state = solenoid.Value ^ _Unicard.IsSolenoidsInversed;
                if (solenoid.Channel > 8)
                    payload[1] = payload[1].SetChannel((byte)(solenoid.Channel - 8), state);
                else
                    payload[0] = payload[0].SetChannel(solenoid.Channel, state);
            }
            foreach (var valve in _Unicard.GetTwoPosValves())
                payload[2] = payload[2].SetChannel(valve.Channel, valve.Value ^ _Unicard.IsTwoPosValvesInversed);
            foreach (var led in _Unicard.GetLEDs())
                payload[3] = payload[3].SetChannel(led.Channel, led.Value);
            foreach (var gcOut in _Unicard.GetGCOuts())
                payload[4] = payload[4].SetChannel(gcOut.Channel, gcOut.Value);
            foreach (var zone in _Unicard.GetTemperatureZones())
                payload[5] = payload[5].SetChannel(zone.Channel, zone.GetNextHeaterPulse());
            if (_Unicard.IsMPOSBitsEnabled)
                foreach (var bit in _Unicard.GetMPOSBits())
                    payload[6] = payload[6].SetChannel(bit.Channel, bit.Value);
            payload[7] = payload[7].SetChannel(1, _Unicard.TakeLinkActive());
            foreach (var analogOut in _Unicard.GetAnalogOuts())
                if (analogOut.Channel >= 1 && analogOut.Channel <= 4)
                    payload[7 + analogOut.Channel] = analogOut.Value;
            foreach (var valve in _Unicard.GetMultiPositionValves())
                if (valve.Channel >= 1 && valve.Channel <= 2)
                    payload[11 + valve.Channel] = (byte)Math.Max(0, Math.Min(valve.Value, byte.MaxValue));
            return BuildFrame(_Unicard.BoardNumber, payload);
        }

        /// <summary>
        /// Frames a payload: STX, board, length, payload, LRC, ETX.
        /// </summary>
        internal static byte[] BuildFrame(byte boardNumber, byte[] payload)
        {
            var frame = new byte[payload.Length + 5];
            frame[0] = STX;
            frame[1] = boardNumber;
            frame[2] = (byte)payload.Length;
            Array.Copy(payload, 0, frame, 3, payload.Length);
            frame[frame.Length - 2] = CalcLRC(frame, 1, payload.Length + 2);
            frame[frame.Length - 1] = ETX;
            return frame;
        }

        /// <summary>
        /// Takes the frames for boardNumber with a payload of payloadLength out of buffer; true
        /// if at least one was valid (payload is the latest). Bytes that do not start a frame are
        /// dropped; an incomplete frame at the end stays in the buffer for the next read.
        /// </summary>
        internal static bool TryTakeFrame(List<byte> buffer, byte boardNumber, int payloadLength, out byte[] payload)
        {
            payload = null;
            var frameLength = payloadLength + 5;
            var index = 0;
            while (index < buffer.Count)
            {
                if (buffer.Count - index < frameLength)
                    break;
                if (IsFrameAt(buffer, index, boardNumber, payloadLength))
                {
                    payload = buffer.GetRange(index + 3, payloadLength).ToArray();
                    index += frameLength;
                }
                else
                {
                    index++;
                }
            }
            buffer.RemoveRange(0, index);
            if (buffer.Count > MaxBufferLength)
                buffer.Clear();
            return payload != null;
        }

        private static bool IsFrameAt(List<byte> buffer, int index, byte boardNumber, int payloadLength)
        {
            if (buffer[index] != STX || buffer[index + 1] != boardNumber || buffer[index + 2] != payloadLength)
                return false;
            if (buffer[index + payloadLength + 4] != ETX)
                return false;
            byte sum = 0;
            for (var i = index + 1; i <= index + payloadLength + 3; i++)
                sum += buffer[i];
            return sum == 0;
        }

        private static byte CalcLRC(byte[] data, int offset, int count)
        {
            byte sum = 0;
            for (var i = offset; i < offset + count; i++)
                sum += data[i];
            return (byte)-sum;
        }

        private static bool IsAnalogChannel(byte channel)
        {
            return channel >= 1 && channel <= 8;
        }

        private static ushort ReadUInt16(byte[] data, int offset)
        {
            return (ushort)(data[offset] | data[offset + 1] << 8);
        }

        /// <summary>
        /// Hands an analog input its channel's reading in volts.
        /// </summary>
        private static void SetAnalogReading<TEvent, TEventArgs>(CalibratedComponent<TEvent, TEventArgs> component, byte[] input)
            where TEvent : PubSubEvent<TEventArgs>, new()
            where TEventArgs : ComponentEventArgs<double>, new()
        {
            if (IsAnalogChannel(component.Channel))
                component.SetReading(ReadUInt16(input, AnalogInOffset + 2 * (component.Channel - 1)) / 1000d);
        }
        #endregion
    }
}
