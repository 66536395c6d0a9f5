using System;
using System.IO;

namespace Belrador.Logging
{
    /// <summary>
    /// Appends timestamped entries to "{logName}.log" in a log folder (created when missing; an
    /// empty logName writes DebugLog.log). Called from catch blocks, so it never throws: a
    /// missing folder or a failed write loses the entry, not the caller.
    /// </summary>
    public static class DebugLog
    {
        #region Fields

        private const string _DefaultLogName = "DebugLog";

        private static readonly object _Lock = new object();

        #endregion Fields

        #region Methods

        /// <summary>
        /// Writes the exception's message and stack trace.
        /// </summary>
        public static void WriteToLog(string logDirectory, Exception ex, string logName)
        {
            Write(logDirectory, logName, false,
                  $"Error Message: {ex?.Message}",
                  $"Stack Trace: {ex?.StackTrace}");
        }

        /// <summary>
        /// Writes a message; with overwrite true the file is started afresh instead of appended to.
        /// </summary>
        public static void WriteToLog(string logDirectory, string message, string logName, bool overwrite)
        {
            Write(logDirectory, logName, overwrite, $"Message: {message}");
        }

        private static void Write(string logDirectory, string logName, bool overwrite, params string[] lines)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(logDirectory))
                    return;

                var directory = logDirectory.Replace('\\', Path.DirectorySeparatorChar);
                var file = Path.Combine(directory, $"{(string.IsNullOrWhiteSpace(logName) ? _DefaultLogName : logName)}.log");
                var entry = $"Logged at {DateTime.Now}{Environment.NewLine}{string.Join(Environment.NewLine, lines)}{Environment.NewLine}{Environment.NewLine}";

                lock (_Lock)
                {
                    Directory.CreateDirectory(directory);
                    if (overwrite)
                        File.WriteAllText(file, entry);
                    else
                        File.AppendAllText(file, entry);
                }
            }
            catch (Exception)
            {
                // Logging must never fail the caller.
            }
        }

        #endregion Methods
    }
}
