/*
 * Lists the file extensions for this instrument's saved files. Each extension repeats the 7032.
 * prefix as its own literal, so changing BASE_EXTENSION does not change the others.
 */
namespace Ralsavel.Infrastructure.Constants
{
    internal class FileExtensions
    {
        #region Fields

        public const string BASE_EXTENSION = "7032.";
        public const string ROTARY_VALVE_CAL_EXTENSION = "7032.RotaryCal";
        public const string CONFIGURATION_EXTENSION = "7032.Config";
        public const string METHOD_EXTENSION = "7032.Method";
        public const string OVERRIDE_EXTENSION = "7032.Override";
        public const string SEQUENCE_EXTENSION = "7032.Seq";
        public const string TEMPERATURES_EXTENSION = "7032.Temps";

        #endregion Fields
    }
}
