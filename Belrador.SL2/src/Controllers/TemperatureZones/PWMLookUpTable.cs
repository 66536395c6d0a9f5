using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Belrador.SL2.Controllers.TemperatureZones
{
    internal sealed class PWMLookUpTable
    {
        #region Fields
        /// <summary>
        /// Upper power value of each tier, roughly tenths of 0 to 255. For example, powers 1 to 26
        /// are tier 0 and 27 to 51 are tier 1.
        /// </summary>
        private static readonly byte[] _TierBreaks = { 26, 51, 77, 102, 128, 153, 179, 204, 230, 255};

        /// <summary>
        /// Each table is 10 pulse slots. Tier n turns on n+1 of them, spread across the cycle, so
        /// tier 0 is on 1 in 10 and tier 9 is always on.
        /// </summary>
        private static readonly bool[] _Pulse10 = { true, false, false, false, false, false, false, false, false, false };
        private static readonly bool[] _Pulse20 = { true, false, false, false, false, true, false, false, false, false };
        private static readonly bool[] _Pulse30 = { true, false, false, true, false, false, true, false, false, false };
        private static readonly bool[] _Pulse40 = { true, false, true, false, false, true, false, true, false, false };
        private static readonly bool[] _Pulse50 = { true, false, true, false, true, false, true, false, true, false };
        private static readonly bool[] _Pulse60 = { true, true, false, true, false, true, false, true, false, true };
        private static readonly bool[] _Pulse70 = { true, true, false, true, true, false, true, true, true, false };
        private static readonly bool[] _Pulse80 = { true, true, false, true, true, true, true, false, true, true };
        private static readonly bool[] _Pulse90 = { true, true, true, true, true, false, true, true, true, true };
        private static readonly bool[] _Pulse100 = { true, true, true, true, true, true, true, true, true, true };

        /// <summary>
        /// These tables must stay in tier order, because PopulateTables indexes them by tier.
        /// </summary>
        private static readonly bool[][] _PulseTablesByTierLevel = {_Pulse10, _Pulse20, _Pulse30, _Pulse40, _Pulse50
                                                                  , _Pulse60, _Pulse70, _Pulse80, _Pulse90, _Pulse100 };

        private readonly ReadOnlyDictionary<byte, bool[]> _PWMTableByPower;

        private readonly Dictionary<byte, int> _TierLevelByPower = new Dictionary<byte, int>();
        #endregion

        #region Properties
        internal int Index { get; private set; }
        #endregion

        #region Constructor
        internal PWMLookUpTable()
        {
            this._PWMTableByPower = PopulateTables();
        }
        #endregion

        #region Public Methods
        private byte _CurrentPower;

        /// <summary>
        /// Returns one on/off slot per call and advances through the current 10-slot table. Power 0
        /// always returns false.
        /// </summary>
        internal bool GetNextPulse(byte power)
        {
            if (DoesIndexNeedToReset(power))
            {
                ResetIndex();
            }

            // The power is recorded even when it is 0, so a later non-zero power is detected as a
            // change.
            this._CurrentPower = power;

            if (this._CurrentPower == 0)
            {
                return false;
            }

            return _PWMTableByPower[power][Index++];
        }
        #endregion

        #region Private Methods
        private bool DoesIndexNeedToReset(byte power)
        {
            // After slot 9 the index wraps to 0, so each table always plays as a whole 10-slot
            // cycle.
            if (Index > 9) // ensure table always finishes at index 10
            {
                return true;
            }
            else if (_CurrentPower == power) // no reset needed if power is same.
            {
                return false;
            }
            else if (_CurrentPower == 0) // power changed to non-zero, need to reset, it already finished
            {
                return true;
            }
            else if (power == 0) // power changed to zero, need to not reset, need to finish
            {
                return false;
            }

            // power has changed, need to determined if we need to finish to this power or restart
            var currentTier = _TierLevelByPower[this._CurrentPower];
            var newTier = _TierLevelByPower[power];

            // Powers within the same tier share one table, for example 30 and 40, so the pulse
            // continues without restarting.
            if (currentTier == newTier)
            {
                return false;// Tier hasn't changed, pulse from current index
            }

            return true;// Tier has changed, new pulse needed
        }

        private ReadOnlyDictionary<byte, bool[]> PopulateTables()
        {
            var pulsesByPower = new Dictionary<byte, bool[]>();
            var tierIndex = 0;
            var tierBreak = _TierBreaks[tierIndex];
            // Fills powers 1 to 255. A power above a tier's upper value moves to the next tier.
            // For example, 27 is above 26 and moves to tier 1, and 231 to 255 land in tier 9.
            for (int powerLevel = byte.MinValue + 1; powerLevel <= byte.MaxValue; powerLevel++)
            {
                if (powerLevel > tierBreak)
                {
                    tierBreak = _TierBreaks[++tierIndex];
                }

                this._TierLevelByPower.Add((byte)powerLevel, tierIndex);
                pulsesByPower.Add((byte)powerLevel, _PulseTablesByTierLevel[tierIndex]);
            }

            return new ReadOnlyDictionary<byte, bool[]>(pulsesByPower);
        }

        private void ResetIndex()
        {
            Index = 0;
        }
        #endregion
    }
}
