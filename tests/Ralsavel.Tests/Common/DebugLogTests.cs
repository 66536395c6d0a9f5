using Belrador.Logging;
using System;
using System.IO;
using Xunit;

namespace Ralsavel.Tests.Common
{
    public class DebugLogTests : IDisposable
    {
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Logs");

        public void Dispose()
        {
            var root = Path.GetDirectoryName(_Folder);
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        [Fact]
        public void WriteToLog_CreatesTheFolderAndAppendsEachEntry()
        {
            DebugLog.WriteToLog(_Folder, "first outage", "Unicard7", false);
            DebugLog.WriteToLog(_Folder, new InvalidOperationException("second"), "Unicard7");

            var text = File.ReadAllText(Path.Combine(_Folder, "Unicard7.log"));
            Assert.Contains("Message: first outage", text);
            Assert.Contains("Error Message: second", text);
            Assert.True(text.IndexOf("first outage") < text.IndexOf("second"));
        }

        [Fact]
        public void WriteToLog_WithAnEmptyNameUsesTheDefaultFile_AndNeverThrows()
        {
            DebugLog.WriteToLog(_Folder, new Exception("boom"), "");
            DebugLog.WriteToLog(null, new Exception("lost"), "");
            DebugLog.WriteToLog(_Folder, "bad name", "a\0b", false);

            Assert.Contains("boom", File.ReadAllText(Path.Combine(_Folder, "DebugLog.log")));
        }
    }
}
