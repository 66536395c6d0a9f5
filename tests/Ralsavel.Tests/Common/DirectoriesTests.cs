using Belrador.Common.Directories;
using System;
using System.Globalization;
using System.IO;
using System.Resources;
using Xunit;

namespace Ralsavel.Tests.Common
{
    public class DirectoriesTests : IDisposable
    {
        private readonly string _Disk = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        private class TestPaths : PathsBase
        {
            public TestPaths(string installDisk) : base(installDisk) { }

            public override string ApplicationData => Combine(Data, @"7032\");
        }

        private class TestResources : ResourceManager
        {
            public override string GetString(string name, CultureInfo culture) => name == "Unicard7" ? "<Board7/>" : null;
        }

        private class TestFiles : FilesBase<TestPaths>
        {
            public TestFiles(TestPaths paths) : base(paths) { }

            protected override ResourceManager ResourceManager { get; } = new TestResources();

            public void InstallUnicards() => InstallUnicard("Unicard7");
        }

        public void Dispose()
        {
            if (Directory.Exists(_Disk))
                Directory.Delete(_Disk, true);
        }

        [Fact]
        public void CreateDirectories_CreatesTheTreeBelowTheApplicationDataOfTheInstallDisk()
        {
            var paths = new TestPaths(_Disk);

            paths.CreateDirectories();

            Assert.StartsWith(_Disk, paths.Logs);
            Assert.Equal(Path.Combine(paths.Data, "7032", "Logs") + Path.DirectorySeparatorChar, paths.Logs);
            foreach (var folder in new[] { paths.Configuration, paths.Calibration, paths.Methods, paths.Sequences, paths.Logs })
                Assert.True(Directory.Exists(folder), folder);
        }

        [Fact]
        public void InstallUnicard_WritesTheResourceToTheCalibrationFolder_AndKeepsAnExistingFile()
        {
            var paths = new TestPaths(_Disk);
            paths.CreateDirectories();
            var file = Path.Combine(paths.Calibration, "Unicard7.xml");

            new TestFiles(paths).InstallUnicards();
            Assert.Equal("<Board7/>", File.ReadAllText(file));

            File.WriteAllText(file, "edited");
            new TestFiles(paths).InstallUnicards();
            Assert.Equal("edited", File.ReadAllText(file));
        }
    }
}
