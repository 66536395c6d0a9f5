/*
 * Checks that a default override file which cannot be parsed goes to the view model's
 * load-exception hook and leaves the values already set in place. The test builds a map with one
 * root and two child parameters and changes the root's Channel_A comport. It then writes a non-XML
 * file under the default name in a per-instance temp folder and loads the default file.
 */
using Belrador.Common.Modules.Override;
using Belrador.Ftdi;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Ralsavel.Tests.Navigation
{
    public class OverrideSettingsTests : IDisposable
    {
        private sealed class TestOverrideMap : OverrideMapBase
        {
            internal TestOverrideMap() : base(OverrideLayout.Columns)
            {
                var root = CreateParameters("Root", "Instrument");
                // The children are attached to the root before the root is added to the map.
                SetChildren(root, new List<IOverrideItemParameters>
                {
                    CreateParameters("Board", (byte)7, "Board 7", FtdiChannel.Channel_A),
                    CreateParameters("Valve", "Valve", FtdiChannel.Channel_C)
                });
                AddOverrideItem(root);
            }
        }

        private sealed class TestOverrideSettings : OverrideViewModelBase
        {
            internal TestOverrideSettings(string folder) : base(new TestOverrideMap())
            {
                DefaultFolder = folder;
            }

            internal Exception LoadException { get; private set; }

            /// <summary>
            /// The exception is stored so the test can assert on it after LoadDefaultFile returns.
            /// </summary>
            public override void OnLoadDefaultFileException(Exception ex) => LoadException = ex;

            protected override void SetFileExtensionAndFolderPath() => DefaultExtension = "Test.Override";
        }

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own GUID-named folder.
        /// </summary>
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "OverrideSettingsTests-" + Guid.NewGuid());

        public void Dispose()
        {
            // The folder may not exist if a test stopped before creating it.
            if (Directory.Exists(_Folder)) Directory.Delete(_Folder, true);
        }

        [Fact]
        public void AnUnreadableFile_GoesToOnLoadDefaultFileException_AndKeepsTheValues()
        {
            var settings = new TestOverrideSettings(_Folder);
            settings["Root", FtdiChannel.Channel_A].Comport = 3;
            Directory.CreateDirectory(_Folder);
            // The file name is Default followed by the extension that
            // SetFileExtensionAndFolderPath sets.
            File.WriteAllText(Path.Combine(_Folder, "Default.Test.Override"), "not xml");

            settings.LoadDefaultFile();

            Assert.NotNull(settings.LoadException);
            Assert.Equal((byte)3, settings["Root", FtdiChannel.Channel_A].Comport);
        }
    }
}
