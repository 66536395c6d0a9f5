using System.Collections.Concurrent;
using System.Linq;
using Xunit;

namespace Ralsavel.Tests.Jobs
{
    /// <summary>
    /// A heater zone past its safety limit (400 degC for the valve plate in the board file).
    /// </summary>
    [Collection("Paths")]
    public class HeaterSafetyTests
    {
        [Fact]
        public void ZonePastItsSafetyLimit_AbortsTheRunningStepWithItsMessage_AndRunRefusesToStart()
        {
            using var rig = new JobsFixture();
            rig.Temperatures.BakeOutTimeOut = 30;
            var zones = rig.Instrument.TemperatureZones;
            var errors = new ConcurrentQueue<string>();
            rig.Status.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(rig.Status.Error)) errors.Enqueue(rig.Status.Error); };
            rig.Press("Bake Out");
            JobsFixture.Eventually(() => zones.RotaryValve.Setpoint == 100 && rig.Board.Heater(1));

            rig.Board.SetTemperature(1, 450);

            JobsFixture.Eventually(() => rig.Core.SafetyTrippedSubscriber.IsSafetyTripped);
            Assert.Equal("Safety tripped: RotaryValve (Unicard7)", rig.Core.SafetyTrippedSubscriber.SafetyWarningMessage);
            JobsFixture.Eventually(() => !rig.Status.IsBusy && rig.Status.Status == "Error. Unable to set to idle state.");
            // The bake step aborts, then the idle after it, which no step can reach while tripped.
            Assert.Equal(new[] { "01) Error: Heater safety tripped, aborting...", "0) Error: Heater safety tripped, aborting..." }, errors.Where(q => q != string.Empty));
            Assert.False(rig.Board.Heater(1));

            rig.Press("RUN");

            JobsFixture.Eventually(() => rig.Status.Error == "Restart software to reset heater safeties");
            Assert.Equal("Cannot run sequence when heater safety has tripped", rig.Status.Status);

            // Cooled back under the limit, the trip stays until restart.
            rig.Board.SetTemperature(1, 60);
            JobsFixture.Eventually(() => zones.RotaryValve.Value < 100);
            Assert.True(rig.Core.SafetyTrippedSubscriber.IsSafetyTripped);

            // VIEW > COMMANDS > Clear Error empties the status bar's error and keeps the status.
            rig.Press("Clear Error");
            Assert.Equal(string.Empty, rig.Status.Error);
            Assert.Equal("Cannot run sequence when heater safety has tripped", rig.Status.Status);
        }
    }
}
