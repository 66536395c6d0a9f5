namespace Belrador.Instruments.AutoSamplers.Rotary.Enums
{
    /// <summary>
    /// Splits an E7032 position into the 16-port stream port and the three-way valve side, and
    /// back.
    /// </summary>
    public static class E7032PositionsConverter
    {
        #region Fields

        private const int PORTS = 16;
        private const int FRONT_BACKFLUSH = (int)E7032Positions.OneA - 1;
        private const int BACK_BACKFLUSH = (int)E7032Positions.TwoA - 1;

        #endregion

        #region Methods

        /// <summary>
        /// "None", the number for 1 to 32, otherwise the member name.
        /// </summary>
        public static string GetDisplayName(E7032Positions position)
        {
            var value = (int)position;
            if (value == 0)
                return nameof(E7032Positions.None);

            if (value <= 2 * PORTS)
                return value.ToString();

            return position.ToString();
        }

        /// <summary>
        /// True for the back side (17 to 32 and the Two* ports), where the three-way valve is on.
        /// </summary>
        public static bool GetThreeWayValveState(E7032Positions position)
        {
            var value = (int)position;
            return (value > PORTS && value <= 2 * PORTS) || value > BACK_BACKFLUSH;
        }

        /// <summary>
        /// The stream valve port, 1 to 16, or 0 for None.
        /// </summary>
        public static int GetStreamPort(E7032Positions position)
        {
            var value = (int)position;
            if (value > BACK_BACKFLUSH)
                return value - BACK_BACKFLUSH;

            if (value > FRONT_BACKFLUSH)
                return value - FRONT_BACKFLUSH;

            return value > PORTS ? value - PORTS : value;
        }

        /// <summary>
        /// Port plus side: the back side adds 16. Empty gives None.
        /// </summary>
        public static E7032Positions GetE7032PositionFromE7016PositionAndThreeWayValveState(E7016Positions position, bool threeWayValveState)
        {
            if (position == E7016Positions.Empty)
                return E7032Positions.None;

            return (E7032Positions)((int)position + (threeWayValveState ? PORTS : 0));
        }

        #endregion
    }
}
