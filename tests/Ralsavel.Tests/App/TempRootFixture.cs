using System;
using System.IO;
using Xunit;

namespace Ralsavel.Tests.App
{
    /// <summary>
    /// Paths.Current is rooted at "C:\", which on Mono is a folder relative to the current
    /// directory; this fixture makes the current directory a temp folder while the tests of the
    /// "Paths" collection run, so every file of the program lands below it.
    /// </summary>
    public sealed class TempRootFixture : IDisposable
    {
        private readonly string _PreviousDirectory = Environment.CurrentDirectory;

        public TempRootFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "Ralsavel.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Environment.CurrentDirectory = Root;
        }

        public string Root { get; }

        public void Dispose()
        {
            Environment.CurrentDirectory = _PreviousDirectory;
            try { Directory.Delete(Root, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }

    [CollectionDefinition("Paths")]
    public class PathsCollection : ICollectionFixture<TempRootFixture>
    {
    }
}
