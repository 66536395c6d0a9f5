using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Navigation;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.IMS.RotaryValvePositions.SixteenPort;
using Belrador.IMS.Valves.SixteenPortValve;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Prism.Events;
using Ralsavel.Infrastructure.Directories;
using Ralsavel.Infrastructure.Enums;
using Ralsavel.Models;
using Ralsavel.Models.Instruments;
using Ralsavel.Modules.ApplicationStatus;
using Ralsavel.Modules.Configuration;
using Ralsavel.Modules.Display;
using Ralsavel.Modules.Override;
using Ralsavel.Modules.Temperatures;
using Ralsavel.Modules.TwoWayValveCalibration;
using Ralsavel.Navigation;
using Ralsavel.Properties;
using Unicard.Board;
using Xunit;

namespace Ralsavel.Tests.Jobs
{
    /// <summary>
    /// The program joined as InstrumentViewModel.Initialize joins it (folders, board file, status
    /// bar, default configuration and rotary calibration, Instrument, Core, NavigationBuilder.Build)
    /// with the Unicard 7 stand-in answering on the Unicard comport of the override settings. The
    /// IMS valves have no port: MoveStream sets the stream encoder voltage as the valve would.
    /// Build one per test in [Collection("Paths")] (files land under its temp root); Dispose shuts
    /// the core and the instrument down and detaches the board.
    /// </summary>
    internal sealed class JobsFixture : IDisposable
    {
        private const byte COMPORT = 231;
        private const int STREAM_CHANNEL = 3;

        private readonly byte _PreviousComport = OverrideSettings.Current.Unicard7.Comport;
        private readonly bool _PreviousIsTestMode = Settings.Default.IsTestMode;

        /// <summary>
        /// Starts from the default files; the stream valve stands at Position15, where the
        /// start-up idle sends it, and the board has answered before the core is built.
        /// </summary>
        internal JobsFixture(bool isTestMode = false)
        {
            Settings.Default.IsTestMode = isTestMode;
            OverrideSettings.Current.Unicard7.Comport = COMPORT;
            Paths.Current.CreateDirectories();
            foreach (var file in Directory.GetFiles(Paths.Current.Configuration, "Default.7032.*"))
                File.Delete(file);
            Files.Current.InstallUnicards();

            Board = new UnicardBoard(7, COMPORT);
            Status = new ApplicationStatusViewModel(EventAggregator);
            var configuration = new ConfigurationViewModel(EventAggregator);
            configuration.LoadDefaultFile();
            var calibration = new RotaryValveCalibrationViewModel();
            calibration.LoadDefaultFile();
            Instrument = new Instrument(EventAggregator, configuration);
            Eventually(() => Instrument.IsCommunicating);
            MoveStream(E7032Positions.Position15);

            Core = new Core(EventAggregator, Instrument, configuration, calibration);
            Navigation = new NavigationBuilder(EventAggregator, Instrument, Core);
            Navigation.Build();
        }

        internal EventAggregator EventAggregator { get; } = new EventAggregator();

        internal UnicardBoard Board { get; }

        internal ApplicationStatusViewModel Status { get; }

        internal Instrument Instrument { get; }

        internal Core Core { get; }

        internal NavigationBuilder Navigation { get; }

        internal TabDisplayViewModel Display => (TabDisplayViewModel)Tab(Views.Display);

        internal TemperaturesViewModel Temperatures => (TemperaturesViewModel)Tab(Views.Temperatures);

        internal object Tab(Views view) => Navigation.TabControlViewModel.Collection.Single(q => q.View.Equals(view)).ViewModel;

        /// <summary>
        /// The left-bar command with these captions, in whichever section or menu it sits.
        /// </summary>
        internal LeftNavCommandButton Command(string headerLine1, string headerLine2 = null) =>
            Flatten(Navigation.LeftNavBarViewModel.Collection).OfType<LeftNavCommandButton>()
                .Single(q => q.HeaderLine1 == headerLine1 && (q.HeaderLine2 ?? string.Empty) == (headerLine2 ?? string.Empty));

        /// <summary>
        /// Presses a left-bar command as its button does.
        /// </summary>
        internal void Press(string headerLine1, string headerLine2 = null)
        {
            var button = Command(headerLine1, headerLine2);
            button.Command.Execute(button.CommandParameter);
        }

        /// <summary>
        /// Turns the stream valve to the position's port: its encoder voltage, by default once the
        /// instrument has read it.
        /// </summary>
        internal void MoveStream(E7032Positions position, bool isWaiting = true)
        {
            var port = SixteenPortValvePositionsConverter.GetPositionFromInt32(E7032PositionsConverter.GetStreamPort(position));
            var volts = DefaultSixteenPortPositions.GetPosition(port).TargetVoltage;
            Board.SetAnalogIn(STREAM_CHANNEL, volts);
            if (isWaiting)
                Eventually(() => Math.Abs(Instrument.VoltageSensors.Stream.Value - volts) < 0.001);
        }

        /// <summary>
        /// Polls until the condition holds; fails after the deadline.
        /// </summary>
        internal static void Eventually(Func<bool> condition, double seconds = 10, string what = "condition not reached")
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, what);
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Waits until the board has taken this many more host frames (one a 400 ms board cycle),
        /// counted by channel 8, which no zone of the board file heats, cooling CoolingPerFrame a
        /// frame; the check, if given, must hold at every poll on the way.
        /// </summary>
        internal void WaitFrames(int frames, Func<bool> check = null, string what = null)
        {
            Board.SetTemperature(8, 100);
            Eventually(() =>
            {
                Assert.True(check?.Invoke() ?? true, what);
                return Board.GetTemperature(8) <= 100 - (frames - 0.5) * Board.CoolingPerFrame;
            });
        }

        public void Dispose()
        {
            Core.Dispose();
            Status.Dispose();
            Board.Dispose();
            OverrideSettings.Current.Unicard7.Comport = _PreviousComport;
            Settings.Default.IsTestMode = _PreviousIsTestMode;
        }

        private static IEnumerable<LeftNavBarItemBase> Flatten(IEnumerable<LeftNavBarItemBase> items) =>
            items.SelectMany(q => new[] { q }.Concat(q is LeftNavBarItemContainer container ? Flatten(container.Collection) : Enumerable.Empty<LeftNavBarItemBase>()));
    }
}
