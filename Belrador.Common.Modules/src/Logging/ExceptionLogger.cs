/*
 * Formats error information into a block of text lines and writes it to a log file through
 * LogWriter. Each public WriteToFile overload first checks its inputs and returns false for a null
 * exception, a blank message or a blank path. It then builds the lines with the matching
 * GenerateExceptionLogEntry overload and returns LogWriter's result. Every block starts with a
 * local timestamp line and ends with an empty string, which leaves a blank line between entries in
 * the same file.
 */
using System;
using System.Collections.Generic;

namespace Belrador.Common.Modules.Logging
{
    public static class ExceptionLogger
    {
        /*METHODS*****************************************************************************/
        public static bool WriteToFile(Exception ex, string path, bool appendToExistingFile = true)
        {
            if (ex == null) return false;
            if (string.IsNullOrWhiteSpace(path)) return false;

            var logMessage = GenerateExceptionLogEntry(ex);
            if (logMessage == null) return false;

            return LogWriter.WriteToFile(path, logMessage, appendToExistingFile);
        }

        public static bool WriteToFile(string errorMessage, string path, bool appendToExistingFile = true)
        {
            if (string.IsNullOrWhiteSpace(errorMessage)) return false;
            if (string.IsNullOrWhiteSpace(path)) return false;

            var logMessage = GenerateExceptionLogEntry(errorMessage);
            if (logMessage == null) return false;

            return LogWriter.WriteToFile(path, logMessage, appendToExistingFile);
        }

        public static bool WriteToFile(string errorMessage, Exception ex, string path, bool appendToExistingFile = true)
        {
            if (string.IsNullOrWhiteSpace(errorMessage)) return false;
            if (ex == null) return false;
            if (string.IsNullOrWhiteSpace(path)) return false;

            var logMessage = GenerateExceptionLogEntry(errorMessage, ex);
            if (logMessage == null) return false;

            return LogWriter.WriteToFile(path, logMessage, appendToExistingFile);
        }

        /// <summary>
        /// Unlike the string overloads, this one accepts a null or empty linesToWrite. The entry
        /// then has a bare Error Message: header followed by the exception details.
        /// </summary>
        public static bool WriteToFile(IEnumerable<string> linesToWrite, Exception ex, string path, bool appendToExistingFile = true)
        {
            if (ex == null) return false;
            if (string.IsNullOrWhiteSpace(path)) return false;

            var logMessage = GenerateExceptionLogEntry(linesToWrite, ex);
            if (logMessage == null) return false;

            return LogWriter.WriteToFile(path, logMessage, appendToExistingFile);
        }

        /// <summary>
        /// Only the path is checked. A null linesToWrite still writes a timestamp, the bare header
        /// and a blank line.
        /// </summary>
        public static bool WriteToFile(IEnumerable<string> linesToWrite, string path, bool appendToExistingFile = true)
        {
            if (string.IsNullOrWhiteSpace(path)) return false;

            var logMessage = GenerateExceptionLogEntry(linesToWrite);
            if (logMessage == null) return false;

            return LogWriter.WriteToFile(path, logMessage, appendToExistingFile);
        }

        private static List<string> GenerateExceptionLogEntry(Exception ex)
        {
            return new List<string>
            {
                $"Logged at {System.DateTime.Now.ToString()}",
                $"Error Message: {ex.Message}",
                $"Stack Trace: {ex.StackTrace}",
                ""
            };
        }

        private static List<string> GenerateExceptionLogEntry(string errorMessage, Exception ex)
        {
            return new List<string>
            {
                $"Logged at {System.DateTime.Now.ToString()}",
                $"Error Message: {errorMessage}",
                $"Exception Message: {ex.Message}",
                $"Stack Trace: {ex.StackTrace}",
                ""
            };
        }

        /// <summary>
        /// Example: linesToWrite "a", "b" gives Logged at ..., Error Message:, a, b, Exception
        /// Message: ..., Stack Trace: ..., then an empty line.
        /// </summary>
        private static List<string> GenerateExceptionLogEntry(IEnumerable<string> linesToWrite, Exception ex)
        {
            var logMessage = new List<string>
            {
                $"Logged at {System.DateTime.Now.ToString()}",
                "Error Message:"
            };
            if (linesToWrite != null) logMessage.AddRange(linesToWrite);
            logMessage.Add($"Exception Message: {ex.Message}");
            // StackTrace is null for an exception that was never thrown, so only the label is
            // written.
            logMessage.Add($"Stack Trace: {ex.StackTrace}");
            logMessage.Add("");
            return logMessage;
        }

        private static List<string> GenerateExceptionLogEntry(IEnumerable<string> linesToWrite)
        {
            var logMessage = new List<string>
            {
                $"Logged at {System.DateTime.Now.ToString()}",
                "Error Message:"
            };
            if (linesToWrite != null) logMessage.AddRange(linesToWrite);
            logMessage.Add("");
            return logMessage;
        }

        private static List<string> GenerateExceptionLogEntry(string errorMessage)
        {
            return new List<string>
            {
                $"Logged at {System.DateTime.Now.ToString()}",
                $"Error Message: {errorMessage}",
                ""
            };
        }
    }
}
