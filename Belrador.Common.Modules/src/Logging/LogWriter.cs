/*
 * Writes a sequence of lines to a text file after creating the file's folder, and reports success
 * as a bool. Failures while opening or writing are traced and returned as false instead of being
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Belrador.Common.Modules.Logging
{
    public static class LogWriter
    {
        public static bool WriteToFile(string path, IEnumerable<string> linesToWrite, bool appendToExistingFile = true)
        {
            if (linesToWrite == null) return false;

            var file = new FileInfo(path);
            // Creates every missing folder on the path; an existing folder is left as is.
            file.Directory.Create();
            try
            {
                using (var fileWriter = new StreamWriter(file.FullName, appendToExistingFile))
                {
                    foreach (var line in linesToWrite) fileWriter.WriteLine(line);
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
                return false;
            }

        }
    }
}
