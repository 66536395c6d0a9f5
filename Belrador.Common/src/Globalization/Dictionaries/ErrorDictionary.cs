/*
 * Maps each error key to one fixed English text held in a static dictionary that is built when the
 * class is first used. Callers pass a Keys member to GetErrorMessage and get the text back, so the
 * enum and the dictionary must grow together.
 */
using System.Collections.Generic;

namespace Belrador.Common.Globalization.Dictionaries
{
    /// <summary>
    /// Error texts of the processes, looked up by key so every process reports an error in the
    /// same words.
    /// </summary>
    public static class ErrorDictionary
    {
        #region Keys

        public enum Keys
        {
            err_7032_NotCommunicatingWith,
            Err_ReloadSequenceWithError,
            Err_ItemQueuedWithStatus,
            Err_NoMethodLoaded,
            err_ResetValvePositions,
            Err_ValidatingMethod
        }

        #endregion Keys

        #region Fields

        private static readonly Dictionary<Keys, string> _Errors = new Dictionary<Keys, string>
        {
            { Keys.err_7032_NotCommunicatingWith, "Not communicating with the 7032" },
            { Keys.Err_ReloadSequenceWithError, "A sequence item has an error; reload the sequence" },
            { Keys.Err_ItemQueuedWithStatus, "Item was queued with an unexpected status" },
            { Keys.Err_NoMethodLoaded, "No method loaded" },
            { Keys.err_ResetValvePositions, "Reset the valve positions" },
            { Keys.Err_ValidatingMethod, "Error validating the method" }
        };

        #endregion Fields

        #region Methods

        public static string GetErrorMessage(Keys key)
        {
            // The indexer throws KeyNotFoundException for a key with no entry, such as an int cast
            // to Keys that falls outside the enum.
            return _Errors[key];
        }

        #endregion Methods
    }
}
