/*
 * Holds the latest values a device on the other end of the port reports, as bindable properties,
 * and builds the command frames sent back to it. Process receives a reply made of carriage-return
 * separated "KEY:value" lines and looks up a fixed set of keys one by one through EXM1Parse. It
 * checks each value with IsNumeric and assigns it through a property setter, where Prism's
 * SetProperty raises PropertyChanged; a change in P also raises PositionChanged. A key missing
 * from a reply leaves its previous value in place. ConvertToString and ConvertToBuffer go the
 * other way: they format a command name and optional value and append a checksum byte built by
 * CalcLRC or CalcLRCUsingASCII.
 */
using Belrador.IMS.Enums;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Belrador.IMS.Models
{
    /// <summary>
    /// Model representing an IMS.
    /// </summary>
    public class IMSModel : BindableBase
    {
        #region Member Variables

        /// <summary>
        /// Each field backs the property of the same name, except _MV and _ST, which back IsMoving
        /// and IsStalled.
        /// </summary>
        private string _A;
        private string _BD;
        private string _BP;
        private string _BY;
        private string _C1;
        private string _C2;
        private string _CE;
        private string _CK;
        private string _CM;
        private string _CR;
        private string _CW;
        private string _D;
        private string _D1;
        private string _D2;
        private string _D3;
        private string _D4;
        private string _D5;
        private string _D9;
        private string _D10;
        private string _D11;
        private string _D12;
        private string _DB;
        private string _DE;
        private string _DG;
        private string _DN;
        private string _EE;
        private string _EF;
        private string _EL;
        private string _EM;
        private string _ER;
        private string _FC;
        private string _HC;
        private string _HT;
        private bool _I1;
        private bool _I2;
        private bool _I3;
        private bool _I4;
        private string _I5;
        private string _I6;
        private bool _I9;
        private bool _I10;
        private bool _I11;
        private bool _I12;
        private string _IH;
        private string _IL;
        private string _IT;
        private string _JE;
        private string _LK;
        private string _LM;
        private string _MD;
        private string _MP;
        private string _MS;
        private string _MT;
        /// <summary>
        /// Starts false, so IsMoving reads false until a reply carries a valid "MV" value.
        /// </summary>
        private bool _MV = false;
        private string _NE;
        private string _O1;
        private string _O2;
        private string _O3;
        private string _O4;
        private string _O9;
        private string _O10;
        private string _O11;
        private string _O12;
        private string _OH;
        private string _OL;
        private string _OT;
        private string _P;
        private string _PM;
        private string _PY;
        private string _QD;
        private string _R1;
        private string _R2;
        private string _R3;
        private string _R4;
        private string _RC;
        private string _S13;
        private string _S1;
        private string _S2;
        private string _S3;
        private string _S4;
        private string _S5;
        private string _S7;
        private string _S8;
        private string _S9;
        private string _S10;
        private string _S11;
        private string _S12;
        private string _SF;
        private string _SM;
        private bool _ST;
        private string _TC;
        private string _TE;
        private string _TI;
        private string _TP;
        private string _TR;
        private string _TT;
        private string _V;
        private string _VC;
        private string _VI;
        private string _VM;
        private string _VR;
        private string _WT;
        private string _Q1;
        /// <summary>
        /// EXM1Parse increments this each time a key is found with nothing after its colon, and
        /// stops at Int32.MaxValue so the count never wraps to a negative number.
        /// </summary>
        private int _NoiseCounter;

        #endregion

        #region Constructors

        public IMSModel()
        {
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Each key is searched for separately across the whole message, so key order in the reply
        /// does not matter. Properties are assigned in the order written here, so a PositionChanged
        /// handler raised by P still sees the flag values from the previous message.
        /// </summary>
        public void Process(string message, bool printRawToConsole = false)
        {
            // A null or empty message returns before any lookup, so EXM1Parse's own null and empty
            // branches are not reached from here.
            if (string.IsNullOrEmpty(message)) return;
            if (printRawToConsole)
                Debug.WriteLine(message);

            // A missing key makes EXM1Parse return an empty string, which IsNumeric rejects, so
            // the property keeps its old value rather than being cleared.
            var P = EXM1Parse("P", message);
            if (IsNumeric(P))
            {
                // The value is stored as the received text, not as a number, so "10" followed by
                // "10.0" counts as a change and raises notifications. SetProperty also compares
                // before storing.
                if (this.P != P)
                    this.P = P;
            }
            var IH = EXM1Parse("IH", message);
            if (IsNumeric(IH))
            {
                if (this.IH != IH)
                    this.IH = IH;
            }
            var IL = EXM1Parse("IL", message);
            if (IsNumeric(IL))
            {
                if (this.IL != IL)
                    this.IL = IL;
            }
            // The flag keys I1–I4, I9–I12, ST and MV all follow the same rule: "1" sets true, "0"
            // sets false.
            var i1 = EXM1Parse("I1", message);
            if (IsNumeric(i1))
            {
                // Any other whole number, such as 2, leaves the flag at its previous value.
                if (Convert.ToInt32(i1) == 1 || (Convert.ToInt32(i1) == 0))
                {
                    this.I1 = (Convert.ToInt32(i1) == 1 ? true : false);
                }
            }
            var i2 = EXM1Parse("I2", message);
            if (IsNumeric(i2))
            {
                if (Convert.ToInt32(i2) == 1 || (Convert.ToInt32(i2) == 0))
                {
                    this.I2 = (Convert.ToInt32(i2) == 1 ? true : false);
                }
            }
            var i3 = EXM1Parse("I3", message);
            if (IsNumeric(i3))
            {
                if (Convert.ToInt32(i3) == 1 || (Convert.ToInt32(i3) == 0))
                {
                    this.I3 = (Convert.ToInt32(i3) == 1 ? true : false);
                }
            }
            var i4 = EXM1Parse("I4", message);
            if (IsNumeric(i4))
            {
                if (Convert.ToInt32(i4) == 1 || (Convert.ToInt32(i4) == 0))
                {
                    this.I4 = (Convert.ToInt32(i4) == 1 ? true : false);
                }
            }
            // I5 stays a string. Any text that IsNumeric accepts is assigned as is, with no 0/1
            // restriction.
            var I5 = EXM1Parse("I5", message);
            if (IsNumeric(I5))
            {
                this.I5 = I5;
            }
            var i9 = EXM1Parse("I9", message);
            if (IsNumeric(i9))
            {
                if (Convert.ToInt32(i9) == 1 || (Convert.ToInt32(i9) == 0))
                {
                    this.I9 = (Convert.ToInt32(i9) == 1 ? true : false);
                }
            }
            var i10 = EXM1Parse("I10", message);
            if (IsNumeric(i10))
            {
                if (Convert.ToInt32(i10) == 1 || (Convert.ToInt32(i10) == 0))
                {
                    this.I10 = (Convert.ToInt32(i10) == 1 ? true : false);
                }
            }
            var i11 = EXM1Parse("I11", message);
            if (IsNumeric(i11))
            {
                if (Convert.ToInt32(i11) == 1 || (Convert.ToInt32(i11) == 0))
                {
                    this.I11 = (Convert.ToInt32(i11) == 1 ? true : false);
                }
            }
            var i12 = EXM1Parse("I12", message);
            if (IsNumeric(i12))
            {
                if (Convert.ToInt32(i12) == 1 || (Convert.ToInt32(i12) == 0))
                {
                    this.I12 = (Convert.ToInt32(i12) == 1 ? true : false);
                }
            }
            // The key "ST" feeds IsStalled.
            var StallIndicator = EXM1Parse("ST", message);
            if (IsNumeric(StallIndicator))
            {
                if (Convert.ToInt32(StallIndicator) == 1 || (Convert.ToInt32(StallIndicator) == 0))
                {
                    this.IsStalled = (Convert.ToInt32(StallIndicator) == 1 ? true : false);
                }
            }
            // The key "MV" feeds IsMoving, the last property this method updates.
            var MV = EXM1Parse("MV", message);
            if (IsNumeric(MV))
            {
                if (Convert.ToInt32(MV) == 1 || (Convert.ToInt32(MV) == 0))
                {
                    this.IsMoving = (Convert.ToInt32(MV) == 1 ? true : false);
                }
            }


        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the value of the first line in the reply that holds "name:" as a whole key (so
        /// "TP:" is not read as "P:"), with '?', '$' and ';' stripped and the text trimmed; returns
        /// an empty string when the name is missing, the value is empty, or splitting fails.
        /// </summary>
        private string EXM1Parse(string paramName, string message)
        {
            // Every path below ends with result set, so a failure anywhere yields an empty string
            // instead of an exception.
            string result;
            if (message == null)
            {
                return string.Empty;
            }
            else if (string.IsNullOrEmpty(message))
            {
                result = string.Empty;
            }
            else
            {
                // Splitting only on '\r' leaves any '\n' at the start of the next line. The \b in
                // the pattern and the later Trim keep that from mattering.
                List<string> allMessages = new List<string>();
                string paramLine = null;
                string[] messageParams = null;
                string lastValue = null;
                try
                {
                    allMessages = message.Split('\r').ToList();
                    // All three branches run the same search. Find returns only the first matching
                    // line, so a later line with the same key is ignored.
                    if (paramName == "IH" && message.Contains("IH"))
                        paramLine = allMessages.Find(p => Regex.IsMatch(p, @"\b" + paramName + ":"));
                    else if (paramName == "IH" && message.Contains("HI"))
                        paramLine = allMessages.Find(p => Regex.IsMatch(p, @"\b" + paramName + ":"));
                    else
                        paramLine = allMessages.Find(p => Regex.IsMatch(p, @"\b" + paramName + ":"));
                    // Process then skips the key, since an empty string fails IsNumeric.
                    if (paramLine == null)
                    {
                        result = string.Empty;
                    }
                    else
                    {
                        // The value is the segment between the line's first and second colon. For
                        // example, "P: 1200;" splits into "P" and " 1200;". A line only matches
                        // when it contains "name:", so index 1 always exists.
                        messageParams = paramLine.Split(':');
                        if (string.IsNullOrEmpty(messageParams[1])) // noise
                        {
                            // The check keeps the increment from overflowing to a negative number.
                            if (this._NoiseCounter < Int32.MaxValue)
                            {
                                this._NoiseCounter++;
                            }
                            Debug.WriteLine("Noise");
                            result = string.Empty;
                        }
                        else
                        {
                            string lastToken = messageParams[1].Trim();
                            // A value of only spaces, such as "P:   ", becomes empty here but is
                            // not counted as noise.
                            if (string.IsNullOrEmpty(lastToken))
                            {
                                result = string.Empty;
                            }
                            else
                            {
                                // Every '?', '$' and ';' is removed wherever it appears, not just
                                // at the ends. For example, "?1$;" becomes "1" and "1;2" becomes
                                // "12".
                                lastValue = lastToken.Replace("?", "").Replace("$", "").Replace(";", "");
                                result = lastValue.Trim();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is only written to debug output. The caller sees the same
                    // empty string as for a missing key.
                    result = string.Empty;
                    System.Diagnostics.Debug.WriteLine($"EXM1Parse: {ex.Message}");
                }
            }
            return result;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Every setter in this region goes through Prism's SetProperty. It stores the value and
        /// raises PropertyChanged only when the new value differs from the stored one.
        /// </summary>
        public string A
        {
            get { return _A; }
            set { SetProperty(ref _A, value); }
        }

        public string BD
        {
            get { return _BD; }
            set { SetProperty(ref _BD, value); }
        }

        public string BP
        {
            get { return _BP; }
            set { SetProperty(ref _BP, value); }
        }

        public string BY
        {
            get { return _BY; }
            set { SetProperty(ref _BY, value); }
        }

        public string C1
        {
            get { return _C1; }
            set { SetProperty(ref _C1, value); }
        }

        public string C2
        {
            get { return _C2; }
            set { SetProperty(ref _C2, value); }
        }

        public string CK
        {
            get { return _CK; }
            set { SetProperty(ref _CK, value); }
        }

        public string CE
        {
            get { return _CE; }
            set { SetProperty(ref _CE, value); }
        }

        public string CM
        {
            get { return _CM; }
            set { SetProperty(ref _CM, value); }
        }

        public string CR
        {
            get { return _CR; }
            set { SetProperty(ref _CR, value); }
        }

        public string CW
        {
            get { return _CW; }
            set { SetProperty(ref _CW, value); }
        }

        public string D
        {
            get { return _D; }
            set { SetProperty(ref _D, value); }
        }

        public string D1
        {
            get { return _D1; }
            set { SetProperty(ref _D1, value); }
        }

        public string D2
        {
            get { return _D2; }
            set { SetProperty(ref _D2, value); }
        }

        public string D3
        {
            get { return _D3; }
            set { SetProperty(ref _D3, value); }
        }

        public string D4
        {
            get { return _D4; }
            set { SetProperty(ref _D4, value); }
        }

        public string D5
        {
            get { return _D5; }
            set { SetProperty(ref _D5, value); }
        }

        public string D9
        {
            get { return _D9; }
            set { SetProperty(ref _D9, value); }
        }

        public string D10
        {
            get { return _D10; }
            set { SetProperty(ref _D10, value); }
        }

        public string D11
        {
            get { return _D11; }
            set { SetProperty(ref _D11, value); }
        }

        public string D12
        {
            get { return _D12; }
            set { SetProperty(ref _D12, value); }
        }

        public string DB
        {
            get { return _DB; }
            set { SetProperty(ref _DB, value); }
        }

        public string DE
        {
            get { return _DE; }
            set { SetProperty(ref _DE, value); }
        }

        public string DG
        {
            get { return _DG; }
            set { SetProperty(ref _DG, value); }
        }

        public string DN
        {
            get { return _DN; }
            set { SetProperty(ref _DN, value); }
        }

        public string EE
        {
            get { return _EE; }
            set { SetProperty(ref _EE, value); }
        }

        public string EF
        {
            get { return _EF; }
            set { SetProperty(ref _EF, value); }
        }

        public string EL
        {
            get { return _EL; }
            set { SetProperty(ref _EL, value); }
        }

        public string EM
        {
            get { return _EM; }
            set { SetProperty(ref _EM, value); }
        }

        public string ER
        {
            get { return _ER; }
            set { SetProperty(ref _ER, value); }
        }

        public string FC
        {
            get { return _FC; }
            set { SetProperty(ref _FC, value); }
        }

        public string HC
        {
            get { return _HC; }
            set { SetProperty(ref _HC, value); }
        }

        public string HT
        {
            get { return _HT; }
            set { SetProperty(ref _HT, value); }
        }

        /// <summary>
        /// Boolean flags such as this one are set only from "0" or "1" values in Process, or
        /// directly through the setter.
        /// </summary>
        public bool I1
        {
            get { return _I1; }
            set { SetProperty(ref _I1, value); }
        }

        public bool I2
        {
            get { return _I2; }
            set { SetProperty(ref _I2, value); }
        }

        public bool I3
        {
            get { return _I3; }
            set { SetProperty(ref _I3, value); }
        }

        public bool I4
        {
            get { return _I4; }
            set { SetProperty(ref _I4, value); }
        }

        public string I5
        {
            get { return _I5; }
            set { SetProperty(ref _I5, value); }
        }

        public string I6
        {
            get { return _I6; }
            set { SetProperty(ref _I6, value); }
        }

        public bool I9
        {
            get { return _I9; }
            set { SetProperty(ref _I9, value); }
        }

        public bool I10
        {
            get { return _I10; }
            set { SetProperty(ref _I10, value); }
        }

        public bool I11
        {
            get { return _I11; }
            set { SetProperty(ref _I11, value); }
        }

        public bool I12
        {
            get { return _I12; }
            set { SetProperty(ref _I12, value); }
        }

        public string IH
        {
            get { return _IH; }
            set { SetProperty(ref _IH, value); }
        }

        public string IL
        {
            get { return _IL; }
            set { SetProperty(ref _IL, value); }
        }

        public string IT
        {
            get { return _IT; }
            set { SetProperty(ref _IT, value); }
        }

        public string JE
        {
            get { return _JE; }
            set { SetProperty(ref _JE, value); }
        }

        public string LK
        {
            get { return _LK; }
            set { SetProperty(ref _LK, value); }
        }

        public string LM
        {
            get { return _LM; }
            set { SetProperty(ref _LM, value); }
        }

        public string MD
        {
            get { return _MD; }
            set { SetProperty(ref _MD, value); }
        }

        public string MS
        {
            get { return _MS; }
            set { SetProperty(ref _MS, value); }
        }

        public string MP
        {
            get { return _MP; }
            set { SetProperty(ref _MP, value); }
        }

        public string MT
        {
            get { return _MT; }
            set { SetProperty(ref _MT, value); }
        }

        /// <summary>
        /// Reads and writes _MV, which Process fills from the "MV" key.
        /// </summary>
        public bool IsMoving
        {
            get { return _MV; }
            set { SetProperty(ref _MV, value); }
        }

        public string NE
        {
            get { return _NE; }
            set { SetProperty(ref _NE, value); }
        }

        public string O1
        {
            get { return _O1; }
            set { SetProperty(ref _O1, value); }
        }

        public string O2
        {
            get { return _O2; }
            set { SetProperty(ref _O2, value); }
        }

        public string O3
        {
            get { return _O3; }
            set { SetProperty(ref _O3, value); }
        }

        public string O4
        {
            get { return _O4; }
            set { SetProperty(ref _O4, value); }
        }

        public string O9
        {
            get { return _O9; }
            set { SetProperty(ref _O9, value); }
        }

        public string O10
        {
            get { return _O10; }
            set { SetProperty(ref _O10, value); }
        }

        public string O11
        {
            get { return _O11; }
            set { SetProperty(ref _O11, value); }
        }

        public string O12
        {
            get { return _O12; }
            set { SetProperty(ref _O12, value); }
        }

        public string OH
        {
            get { return _OH; }
            set { SetProperty(ref _OH, value); }
        }

        public string OL
        {
            get { return _OL; }
            set { SetProperty(ref _OL, value); }
        }

        public string OT
        {
            get { return _OT; }
            set { SetProperty(ref _OT, value); }
        }

        /// <summary>
        /// The third argument makes SetProperty call OnPositionChanged after the new value is
        /// stored. This happens only when the value actually changed, so repeated identical
        /// positions raise no PositionChanged.
        /// </summary>
        public string P
        {
            get { return _P; }
            set { SetProperty(ref _P, value, OnPositionChanged); }
        }

        void OnPositionChanged()
        {
            // Passes the already-stored new text, so handlers get the same string the getter now
            // returns.
            RaisePositionChanged(P);
        }

        /// <summary>
        /// The argument is the new P text, which can be null if P is set to null through the
        /// setter.
        /// </summary>
        public event EventHandler<string> PositionChanged;
        void RaisePositionChanged(string value)
        {
            // The null-conditional call means a change with no subscribers does nothing.
            PositionChanged?.Invoke(this, value);
        }

        public string PM
        {
            get { return _PM; }
            set { SetProperty(ref _PM, value); }
        }

        public string PY
        {
            get { return _PY; }
            set { SetProperty(ref _PY, value); }
        }

        public string QD
        {
            get { return _QD; }
            set { SetProperty(ref _QD, value); }
        }

        public string R1
        {
            get { return _R1; }
            set { SetProperty(ref _R1, value); }
        }

        public string R2
        {
            get { return _R2; }
            set { SetProperty(ref _R2, value); }
        }

        public string R3
        {
            get { return _R3; }
            set { SetProperty(ref _R3, value); }
        }

        public string R4
        {
            get { return _R4; }
            set { SetProperty(ref _R4, value); }
        }

        public string RC
        {
            get { return _RC; }
            set { SetProperty(ref _RC, value); }
        }

        public string S1
        {
            get { return _S1; }
            set { SetProperty(ref _S1, value); }
        }

        public string S2
        {
            get { return _S2; }
            set { SetProperty(ref _S2, value); }
        }

        public string S3
        {
            get { return _S3; }
            set { SetProperty(ref _S3, value); }
        }

        public string S4
        {
            get { return _S4; }
            set { SetProperty(ref _S4, value); }
        }

        public string S5
        {
            get { return _S5; }
            set { SetProperty(ref _S5, value); }
        }

        public string S7
        {
            get { return _S7; }
            set { SetProperty(ref _S7, value); }
        }

        public string S8
        {
            get { return _S8; }
            set { SetProperty(ref _S8, value); }
        }

        public string S9
        {
            get { return _S9; }
            set { SetProperty(ref _S9, value); }
        }

        public string S10
        {
            get { return _S10; }
            set { SetProperty(ref _S10, value); }
        }

        public string S11
        {
            get { return _S11; }
            set { SetProperty(ref _S11, value); }
        }

        public string S12
        {
            get { return _S12; }
            set { SetProperty(ref _S12, value); }
        }

        public string S13
        {
            get { return _S13; }
            set { SetProperty(ref _S13, value); }
        }

        public string SF
        {
            get { return _SF; }
            set { SetProperty(ref _SF, value); }
        }

        public string SM
        {
            get { return _SM; }
            set { SetProperty(ref _SM, value); }
        }

        /// <summary>
        /// Reads and writes _ST, which Process fills from the "ST" key.
        /// </summary>
        public bool IsStalled
        {
            get { return _ST; }
            set { SetProperty(ref _ST, value); }
        }

        public string TC
        {
            get { return _TC; }
            set { SetProperty(ref _TC, value); }
        }

        public string TE
        {
            get { return _TE; }
            set { SetProperty(ref _TE, value); }
        }

        public string TI
        {
            get { return _TI; }
            set { SetProperty(ref _TI, value); }
        }

        public string TP
        {
            get { return _TP; }
            set { SetProperty(ref _TP, value); }
        }

        public string TR
        {
            get { return _TR; }
            set { SetProperty(ref _TR, value); }
        }

        public string TT
        {
            get { return _TT; }
            set { SetProperty(ref _TT, value); }
        }

        public string V
        {
            get { return _V; }
            set { SetProperty(ref _V, value); }
        }

        public string VC
        {
            get { return _VC; }
            set { SetProperty(ref _VC, value); }
        }

        public string VI
        {
            get { return _VI; }
            set { SetProperty(ref _VI, value); }
        }

        public string VM
        {
            get { return _VM; }
            set { SetProperty(ref _VM, value); }
        }

        public string VR
        {
            get { return _VR; }
            set { SetProperty(ref _VR, value); }
        }

        public string WT
        {
            get { return _WT; }
            set { SetProperty(ref _WT, value); }
        }

        public string Q1
        {
            get { return _Q1; }
            set { SetProperty(ref _Q1, value); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The command's enum identifier is the text sent, so renaming an IMSCommands member
        /// changes the wire command.
        /// </summary>
        public string ConvertToString(IMSCommands Command, string Value = "", bool UseChecksum = true)
        {
            int checksum;
            string result = "";
            // S is sent as its name alone: name, then checksum character, then '\r' (removed again
            // below).
            if (Command == IMSCommands.S)
            {
                // Example: "S" is byte 0x53. CalcLRC returns 0xAD, so the frame text is "S"
                // followed by the character 0xAD.
                checksum = CalcLRC(System.Enum.GetName(typeof(IMSCommands), Command));
                result = System.Enum.GetName(typeof(IMSCommands), Command) + ((char)checksum).ToString() +
                    '\r'.ToString();
            }
            else if (Command == IMSCommands.StopMovement)
            {
                // StopMovement is a single character with code 5, with no name, checksum or
                // carriage return.
                result = '\u0005'.ToString();
            }
            else
            {
                // CalcLRC trims its input but result does not. With an empty Value, the string
                // keeps "name " with the trailing space, while the checksum covers only the name.
                checksum = CalcLRC(System.Enum.GetName(typeof(IMSCommands), Command) + " " + Value);
                result = System.Enum.GetName(typeof(IMSCommands), Command) + " " + Value +
                         ((char)checksum).ToString() + '\r'.ToString();
            }

            // Only the trailing carriage return is removed, so the returned string ends with the
            // checksum character; whoever sends it has to add the terminator. A plain Trim would
            // also strip a checksum of 0x85 or 0xA0, which .NET counts as whitespace.
            return result.TrimEnd('\r');
        }

        /// <summary>
        /// Byte form of ConvertToString for writing straight to the port; unlike ConvertToString it
        /// keeps the carriage return. UseChecksum and appendCarriageReturn are not read here either.
        /// </summary>
        public byte[] ConvertToBuffer(IMSCommands Command, string Value = "", bool UseChecksum = true, bool appendCarriageReturn = true)
        {
            // CommandBuffer adds the checksum byte and the '\r' terminator.
            if (Command == IMSCommands.S)
            {
                return CommandBuffer(System.Enum.GetName(typeof(IMSCommands), Command));
            }
            else if (Command == IMSCommands.StopMovement)
            {
                // The same single byte 5 as ConvertToString, again with no checksum or terminator.
                return new byte[] {5};
            }

            // CommandBuffer trims the text, so with an empty Value the trailing space is dropped
            // here. ConvertToString keeps that space.
            return CommandBuffer(System.Enum.GetName(typeof(IMSCommands), Command) + " " + Value);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Computes a one-byte checksum over the Windows-1252 bytes of the trimmed command. The
        /// result is always in the range 0x80–0xFF, so it can never equal '\r' (0x0D).
        /// </summary>
        private int CalcLRC(string command)
        {
            int sum = 0;
            // Leading and trailing spaces are trimmed and so take no part in the sum.
            var buffer = Encoding.GetEncoding(1252).GetBytes(command.Trim());
            foreach (byte charCodeChar in buffer)
            {
                sum += charCodeChar;
            }

            // Keeps only the low byte of the sum. For example, "AB" sums to 65 + 66 = 131.
            var ff = sum & 0xFF;
            var t1 = Math.Abs(ff);
            // XOR with 0xFF plus one is the two's-complement negation. For 131 this gives 124 + 1
            // = 125, so the byte plus the checksum adds up to 0 mod 256.
            var xor = (t1 ^ 0xFF) + 1;
            // The mask matters only when the low byte was 0: the negation then gives 256, which
            // this turns back into 0.
            var ff1 = xor & 0xFF;
            var t2 = Math.Abs(ff1);
            // Forces the high bit. For "AB", 125 (0x7D) becomes 0xFD; for "S", 0xAD already has it
            // set and is unchanged.
            var orr = t2 | 0x80;
            return orr;
        }

        /// <summary>
        /// Builds the wire bytes: trimmed command, checksum byte, then '\r'. For example, "S" gives
        /// {0x53, 0xAD, 0x0D}.
        /// </summary>
        private byte[] CommandBuffer(string command)
        {
            // Two extra slots hold the checksum and the terminator. Encoding.ASCII yields one byte
            // per char, so the byte count matches the trimmed length.
            byte[] result = new byte[command.Trim().Length + 2]; 
            // Characters above 127 become '?' under Encoding.ASCII, so non-ASCII text is not sent
            // as written.
            System.Buffer.BlockCopy(Encoding.ASCII.GetBytes(command.Trim()), 0, result, 0,
                (command.Trim().Length));
            // CalcLRCUsingASCII trims the command itself, so the checksum covers exactly the bytes
            // copied above.
            byte checksum = (byte) CalcLRCUsingASCII(command);
            result[command.Trim().Length] = checksum;
            // Unlike ConvertToString, the buffer keeps its carriage return.
            result[command.Trim().Length + 1] = (byte) '\r';
            return result;
        }

        /// <summary>
        /// Same arithmetic as CalcLRC but over ASCII bytes. For pure ASCII text the two agree; for
        /// characters above 127, ASCII counts '?' (63) and 1252 counts the code-page byte, so the
        /// checksums differ.
        /// </summary>
        private int CalcLRCUsingASCII(string command)
        {
            int sum = 0;
            var buffer = Encoding.ASCII.GetBytes(command.Trim());
            foreach (byte charCodeChar in buffer)
            {
                sum += charCodeChar;
            }

            var ff = sum & 0xFF;
            var t1 = Math.Abs(ff);
            var xor = (t1 ^ 0xFF) + 1;
            var ff1 = xor & 0xFF;
            var t2 = Math.Abs(ff1);
            var orr = t2 | 0x80;
            return orr;
        }
        #region General .NET Stuff
        /// <summary>
        /// Process passes only strings from EXM1Parse, so here only the Double.TryParse branch
        /// runs.
        /// </summary>
        private bool IsNumeric(object obj)
        {
            // DateTime is excluded explicitly, since its text form could otherwise be tested as a
            // number.
            if (obj == null || obj is DateTime) return false;
            // Boxed bool counts as numeric here. Other numeric types not listed, such as byte,
            // fall through and are judged by parsing their ToString text.
            if (obj is short ||
                obj is int ||
                obj is long ||
                obj is decimal ||
                obj is float ||
                obj is double ||
                obj is bool) return true;

            try
            {
                if (obj is string)
                {
                    // Uses the current culture with default float styles, so " -12.5" passes and
                    // an empty string fails, which is how missing keys are filtered out in
                    // Process.
                    return Double.TryParse(obj.ToString(), out _);
                }

                // Non-string objects whose text does not parse throw here and return false from
                // the catch.
                Double.Parse(obj.ToString());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
        #endregion
    }
}
