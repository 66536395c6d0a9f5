/*
 * Holds E7032 identifiers and counts as internal const values, which the compiler writes into each
 * place in this assembly that uses them.
 */
namespace Ralsavel.Infrastructure.Constants
{
    internal class AppConstants
    {
        #region Fields

        public const string INSTRUMENT_ID = "E7032";
        public const string APPLICATION_FOLDER_NAME = "7032";
        public const int BOARD_NUMBER = 7;
        public const int NUM_BACK_STREAM_POSITIONS = 9;
        public const int NUM_FRONT_STREAM_POSITIONS = 12;
        public const byte RUN_CURRENT = 60;

        #endregion Fields
    }
}
