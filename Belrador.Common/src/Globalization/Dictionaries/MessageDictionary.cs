/*
 * Maps each status key to a fixed text held in a static dictionary; GetMessage returns the text
 * for a Keys member.
 */
using System.Collections.Generic;

namespace Belrador.Common.Globalization.Dictionaries
{
    /// <summary>
    /// Status texts of the processes, looked up by key.
    /// </summary>
    public static class MessageDictionary
    {
        #region Keys

        public enum Keys
        {
            msg_StartingSequence,
            msg_RunningSequence,
            msg_RunCancelled,
            msg_AllSequenceItemsCompleted
        }

        #endregion Keys

        #region Fields

        private static readonly Dictionary<Keys, string> _Messages = new Dictionary<Keys, string>
        {
            { Keys.msg_StartingSequence, "Starting sequence" },
            { Keys.msg_RunningSequence, "Running sequence" },
            { Keys.msg_RunCancelled, "Run cancelled" },
            { Keys.msg_AllSequenceItemsCompleted, "All sequence items completed" }
        };

        #endregion Fields

        #region Methods

        public static string GetMessage(Keys key)
        {
            // Each of the four keys has an entry here. A key added to Keys without a matching
            // entry makes this indexer throw KeyNotFoundException.
            return _Messages[key];
        }

        #endregion Methods
    }
}
