namespace Belrador.IMS.Constants
{
    /// <summary>
    /// Various common magic numbers in the IMS DLL for easy change / reference
    /// </summary>
    public static class IMSConstants
    {
        #region Public Fields

        /// <summary>
        /// Defaults for rotary valve retries and positioning: attempts, cycles, delay between
        /// attempts in seconds, and steps per full turn.
        /// </summary>
        public const byte ROTARY_VALVE_DEFAULT_MAX_ATTEMPTS = 4;

        public const byte ROTARY_VALVE_DEFAULT_MAX_CYCLES = 10;

        public const double ROTARY_VALVE_DEFAULT_ATTEMPT_DELAY_SECS = 5;

        public const int ROTARY_VALVE_DEFAULT_STEPS_PER_FULL_ROTATION = 1375000;

        /// <summary>
        /// Encoder voltage defaults: the cap, and the window around a target voltage within which a
        /// reading is taken as on position.
        /// </summary>
        public const double ROTARY_VALVE_DEFAULT_VOLTAGE_CAP = 4.97;

        public const int ROTARY_VALVE_DEFAULT_BACK_LASH_OFFSET = 18000;

        public const double ROTARY_VALVE_DEFAULT_VOLTAGE_WINDOW = 0.07;

        #endregion Public Fields
    }
}
