/*
 * Holds the bounds used for validating flush time and maximum pressure as min and max pairs, plus
 * a fixed sample shutoff temperature setpoint.
 */
namespace Ralsavel.Infrastructure.Constants
{
    internal class ValidationConstants
    {
        #region Fields

        public const double FLUSH_TIME_MIN = 0;
        public const double FLUSH_TIME_MAX = 9;
        public const double MAX_PRESSURE_MIN = 0;
        public const double MAX_PRESSURE_MAX = 50;
        public const double SAMPLE_SHUTOFF_TEMPERATURE_SETPOINT = -220;

        #endregion Fields
    }
}
