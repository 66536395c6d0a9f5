/*
 * Holds the single application-wide override view model, built over OverrideMap's entry tree and
 * filled from the default file when first touched. Its typed accessors look up entries by
 * instrument ID, and by FTDI channel for the children, so they reach only the entries OverrideMap
 * registered. The two overrides steer file handling: one sets the extension and the configuration
 * folder, the other sends default-file load errors to the log folder.
 */
using Belrador.Common.Modules.Override;
using Belrador.Ftdi;
using Belrador.Logging;
using Ralsavel.Infrastructure.Constants;
using Ralsavel.Infrastructure.Directories;
using System;

namespace Ralsavel.Modules.Override
{
    public class OverrideSettings : OverrideViewModelBase
    {
        static OverrideSettings() => Current = new OverrideSettings();

        private OverrideSettings() : base(OverrideMap.Instance)
        {
            LoadDefaultFile();
        }

        public static OverrideSettings Current { get; }

        public OverrideItem E7032 => this[AppConstants.INSTRUMENT_ID];

        /// <summary>
        /// Channels A, C and D here must match the channels OverrideMap gives these same entries.
        /// </summary>
        public OverrideItem Unicard7 => this[AppConstants.INSTRUMENT_ID, FtdiChannel.Channel_A];

        public OverrideItem StreamController => this[AppConstants.INSTRUMENT_ID, FtdiChannel.Channel_C];

        public OverrideItem LoopController => this[AppConstants.INSTRUMENT_ID, FtdiChannel.Channel_D];

        public override void OnLoadDefaultFileException(Exception ex)
        {
            DebugLog.WriteToLog(Paths.Current.Logs, ex, "");
        }

        protected override void SetFileExtensionAndFolderPath()
        {
            DefaultExtension = FileExtensions.OVERRIDE_EXTENSION;
            DefaultSelectedExportFormat = FileExtensions.OVERRIDE_EXTENSION;
            DefaultFolder = Paths.Current.Configuration;
        }
    }
}
