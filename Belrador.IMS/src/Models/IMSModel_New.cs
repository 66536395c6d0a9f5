/*
 * Holds the latest values an IMS instrument reports and turns commands into bytes to send. Process
 * strips unwanted characters from a raw reply and splits it on newline and '>' into fragments.
 * EXM1Parse reads each fragment as a name before the first colon and a value after it. Values made
 * only of digits, whitespace and commas update the matching bindable property, which raises change
 * notification; unknown names and unexpected text go to BadMessages. ConvertToBuffer and
 * CommandBuffer build outgoing frames of ASCII text, an LRC byte and a carriage return.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Belrador.IMS.Enums;

namespace Belrador.IMS.Models
{
    public class IMSModel_New : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// Matches a whole string of one or more whitespace, digit or comma characters. An empty
        /// value, a minus sign or a decimal point fails.
        /// </summary>
        private const string _ONLYDIGIT = "^[\\s\\d,]+$";

        private Regex _NumericPattern;

        /// <summary>
        /// Collects rejected fragments across calls; nothing in this class clears it.
        /// </summary>
        private List<string> _BadMessages;

        /// <summary>
        /// Set in the constructor; ValueParse reads it to decide where a value ends.
        /// </summary>
        private InstrumentType _Type;

        private string _P;
        private bool _MV;
        private string _IL;
        private string _RC;
        private string _HC;
        private string _A;
        private string _D;
        private string _S1;
        private string _S2;
        private string _S3;
        private string _S4;
        private bool _I1;
        private bool _I2;
        private bool _I3;
        private bool _I4;
        private string _I5;
        private bool _I9;
        private bool _I10;
        private bool _I11;
        private bool _I12;
        private bool _ST;

        public IMSModel_New(InstrumentType type)
        {
            _NumericPattern = new Regex(_ONLYDIGIT);
            _Type = type;

            _BadMessages = new List<string>();
        }

        public List<string> BadMessages
        {
            get { return _BadMessages; }
        }

        public string P
        {
            get { return _P; }
            set { base.SetProperty(ref _P, value); }
        }

        public string IL
        {
            get { return _IL; }
            set { base.SetProperty(ref _IL, value); }
        }

        public string RC
        {
            get { return _RC; }
            set { base.SetProperty(ref _RC, value); }
        }

        public string HC
        {
            get { return _HC; }
            set { base.SetProperty(ref _HC, value); }
        }

        public string A
        {
            get { return _A; }
            set { base.SetProperty(ref _A, value); }
        }

        public string D
        {
            get { return _D; }
            set { base.SetProperty(ref _D, value); }
        }

        public string S1
        {
            get { return _S1; }
            set { base.SetProperty(ref _S1, value); }
        }

        public string S2
        {
            get { return _S2; }
            set { base.SetProperty(ref _S2, value); }
        }

        public string S3
        {
            get { return _S3; }
            set { base.SetProperty(ref _S3, value); }
        }

        public string S4
        {
            get { return _S4; }
            set { base.SetProperty(ref _S4, value); }
        }

        public bool I1
        {
            get { return _I1; }
            set { base.SetProperty(ref _I1, value); }
        }

        public bool I2
        {
            get { return _I2; }
            set { base.SetProperty(ref _I2, value); }
        }

        public bool I3
        {
            get { return _I3; }
            set { base.SetProperty(ref _I3, value); }
        }

        public bool I4
        {
            get { return _I4; }
            set { base.SetProperty(ref _I4, value); }
        }

        public string I5
        {
            get { return _I5; }
            set { base.SetProperty(ref _I5, value); }
        }

        public bool I9
        {
            get { return _I9; }
            set { base.SetProperty(ref _I9, value); }
        }

        public bool I10
        {
            get { return _I10; }
            set { base.SetProperty(ref _I10, value); }
        }

        public bool I11
        {
            get { return _I11; }
            set { base.SetProperty(ref _I11, value); }
        }

        public bool I12
        {
            get { return _I12; }
            set { base.SetProperty(ref _I12, value); }
        }

        public bool IsStalled
        {
            get { return _ST; }
            set { base.SetProperty(ref _ST, value); }
        }

        public bool IsMoving
        {
            get { return _MV; }
            set { base.SetProperty(ref _MV, value); }
        }
        
        /// <summary>
        /// Drops '?', CR, ACK and spaces, then parses, so "P:1 234" followed by a CR becomes
        /// "P:1234". It always returns true, so failures only show up in BadMessages.
        /// Convert.ToByte throws OverflowException for a char above 255.
        /// </summary>
        public bool Process(string message) 
        {
            var cleanMessage = "";
            foreach (char ch in message)
            {
                switch (Convert.ToByte(ch))
                {
                    case 63: // '?'
                    case 13: // CR
                    case 6:  // ACK
                    case 32: // space
                        break;
                    default:
                        cleanMessage += ch.ToString();
                        break;
                }
            }

            // Splitting on both separators yields empty fragments, for example "P:12" followed by
            // a newline and '>' gives "P:12", "" and "". An empty fragment parses to an empty name
            // and value and is skipped.
            EXM1Parse(cleanMessage.Split('\n', '>'));

            return true;
        }
        
        private void EXM1Parse(string[] fragments)
        {
            string mCmd = "", mVal = "";
            foreach (string fragment in fragments)
            {
                mCmd = CmdParse(fragment);
                mVal = ValueParse(fragment);
                // The value must pass the numeric pattern before any property changes, so "P:abc"
                // never reaches the switch.
                if (_NumericPattern.IsMatch(mVal))
                {
                    switch (mCmd)
                    {
                        case "P" : P =  mVal; break;
                        // Flags are false only for exactly "0"; "1", "00" or "1,2" all give true.
                        case "MV": IsMoving = mVal.Equals("0") ? false : true; break;
                        case "IL": IL = mVal; break;
                        case "RC": RC = mVal; break;
                        case "HC": HC = mVal; break;
                        case "A" : A =  mVal; break;
                        case "D" : D =  mVal; break;
                        case "S1": S1 = mVal; break;
                        case "S2": S2 = mVal; break;
                        case "S3": S3 = mVal; break;
                        case "S4": S4 = mVal; break;
                        case "I1": I1 = mVal.Equals("0") ? false : true; break;
                        case "I2": I2 = mVal.Equals("0") ? false : true; break;
                        case "I3": I3 = mVal.Equals("0") ? false : true; break;
                        case "I4": I4 = mVal.Equals("0") ? false : true; break;
                        case "I5": I5 = mVal; break;
                        case "I9": I9 = mVal.Equals("0") ? false : true; break;
                        case "I10": I10 = mVal.Equals("0") ? false : true; break;
                        case "I11": I11 = mVal.Equals("0") ? false : true; break;
                        case "I12": I12 = mVal.Equals("0") ? false : true; break;
                        case "ST": IsStalled = mVal.Equals("0") ? false : true; break;
                        // A numeric value under an unknown name lands here, for example "123" with
                        // no colon, whose name and value are both "123".
                        default: BadMessages.Add(fragment); break;
                    }
                }
                else if (mCmd != "EXM1" && mCmd != "")
                {
                    BadMessages.Add(fragment);
                }
            }
        }

        /// <summary>
        /// The name is the text before the first colon, or the whole fragment when there is no
        /// colon.
        /// </summary>
        private string CmdParse(string message)
        {
            if (message.Contains(":"))
                return message.Substring(0, message.IndexOf(":"));
            return message;
        }

        /// <summary>
        /// For E7410 the value lies between the first colon and the first semicolon, so "P:100;"
        /// gives "100". With no semicolon, with one before the colon, or for other types, the value
        /// is everything after the first colon, or the whole fragment when there is no colon.
        /// </summary>
        private string ValueParse(string message)
        {
            if (_Type == InstrumentType.E7410)
            {
                var start = message.IndexOf(":") + 1;
                var end = message.IndexOf(";");
                if (end >= start)
                    return message.Substring(start, end - start);
            }
            return message.Substring(message.IndexOf(":") + 1);
        }

        /// <summary>
        /// S is sent as its bare name, and StopMovement as a single byte with no checksum or CR.
        /// Every other command is its enum name, a space and Value.
        /// </summary>
        public byte[] ConvertToBuffer(IMSCommands Command, string Value="", bool UseChecksum=true)
        {
            if (Command == IMSCommands.S) { return CommandBuffer(Enum.GetName(typeof(IMSCommands), Command)); }
            if (Command == IMSCommands.StopMovement) { return new byte[] { 5 }; }            
            // With the default empty Value, the Trim in CommandBuffer removes the trailing space.
            return CommandBuffer(Enum.GetName(typeof(IMSCommands), Command) + " " + Value);
        }
        
        /// <summary>
        /// The frame is the trimmed ASCII text, one LRC byte, then CR (13). The buffer is sized
        /// from the character count, which matches the byte count because ASCII encoding gives one
        /// byte per character.
        /// </summary>
        public byte[] CommandBuffer(string command)
        {
            command = command.Trim();
            var Buff = new byte[command.Length + 2];
            var ASCIIBuff = System.Text.Encoding.ASCII.GetBytes(command);
            for (int i = 0; i < ASCIIBuff.Length; i++)
            {
                Buff[i] = ASCIIBuff[i];
            }
            Buff[command.Length] = (byte)CalcLRCUsingASCII(ASCIIBuff);
            Buff[command.Length + 1] = 13;

            return Buff;
        }
        

        /// <summary>
        /// Adds all bytes, takes the two's complement of the low eight bits and sets the top bit.
        /// For "PR": 80+82=162 (0xA2), 0xA2 ^ 0xFF = 0x5D, plus 1 = 0x5E, OR 0x80 = 0xDE.
        /// </summary>
        private int CalcLRCUsingASCII(byte[] command)
        {
            int Sum = 0;
            foreach (var ch in command)
            {
                Sum += ch;
            }

            // In C# & binds tighter than ^, so this reads as ((Sum & 0xFF) ^ 0xFF) + 1.
            var cs_twos = (Sum & 0xFF ^ 0xFF) + 1;
            return cs_twos | 0x80;
        }
    }
}
