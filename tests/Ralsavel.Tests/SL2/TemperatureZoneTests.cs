using System.Collections.Generic;
using System.Linq;
using Belrador.SL2.Models;
using Belrador.SLX.Events;
using Xunit;

namespace Ralsavel.Tests.SL2
{
    public class TemperatureZoneTests
    {
        [Theory]
        [InlineData(20, 255, 255)]
        [InlineData(20, 100, 100)]
        [InlineData(95, 255, 128)]
        [InlineData(100, 255, 0)]
        public void HeaterPower_IsProportionalBelowSetpoint_AndCappedByHeaterMax(double temperature, byte heaterMax, byte expectedPower)
        {
            using (var bench = new UnicardBench())
            {
                bench.Board.CoolingPerFrame = 0;
                bench.Board.SetTemperature(1, temperature);
                bench.Exchange();
                var zone = (TemperatureZone)bench.Controller.GetTemperatureZone("RotaryValve");

                zone.Controller.SetSetpoint(100);
                zone.Controller.SetHeaterMax(heaterMax);

                Assert.Equal(expectedPower, zone.HeaterPower);
            }
        }

        [Fact]
        public void Heater_WarmsTheZoneToItsSetpoint_ThenStopsHeating()
        {
            using (var bench = new UnicardBench())
            {
                var zone = (TemperatureZone)bench.Controller.GetTemperatureZone("RotaryValve");
                zone.Controller.SetSetpoint(60);
                zone.Controller.SetHeaterMax(255);
                bench.Exchange();
                Assert.True(zone.Controller.IsHeating());
                Assert.True(bench.Board.Heater(1));

                bench.Exchange(80);

                Assert.False(zone.Controller.IsHeating());
                Assert.InRange(zone.Value, 57, 63);
                Assert.InRange(zone.HeaterPower, (byte)1, (byte)254);

                zone.Controller.TurnOffHeater(0);
                bench.Exchange(10);
                Assert.Equal(0, zone.HeaterPower);
                Assert.False(bench.Board.Heater(1));
            }
        }

        [Fact]
        public void ZonePastItsSafetyLimit_TripsSafety_AndHoldsItsHeaterOff()
        {
            using (var bench = new UnicardBench())
            {
                var events = new List<SafetyEventArgs>();
                bench.EventAggregator.GetEvent<SafetyEvent>().Subscribe(events.Add, true);
                bench.Controller.Configure("Sample").IsSafetyEnabled = false;
                var zone = (TemperatureZone)bench.Controller.GetTemperatureZone("RotaryValve");
                zone.Controller.SetSetpoint(500);
                zone.Controller.SetHeaterMax(255);
                bench.Board.SetTemperature(1, 450);
                bench.Board.SetTemperature(3, 450);

                bench.Exchange();

                Assert.True(zone.IsSafetyTripped);
                Assert.Equal(0, zone.HeaterPower);
                Assert.Equal(new[] { "RotaryValve" }, bench.Controller.SafetyTrips.ToArray());
                var tripped = Assert.Single(events);
                Assert.True(tripped.Value);
                Assert.Equal("RotaryValve", tripped.PropertyName);
                Assert.Contains("RotaryValve", tripped.ToString());

                // Back under the limit the trip stays latched and the heater stays off.
                bench.Board.SetTemperature(1, 300);
                bench.Exchange();

                Assert.Single(events);
                Assert.Equal(0, zone.HeaterPower);
            }
        }

        [Fact]
        public void GainAndZero_ApplyToReadings_AndSaveAndLoadBack()
        {
            using (var bench = new UnicardBench())
            {
                var gains = new List<GainEventArgs>();
                bench.EventAggregator.GetEvent<GainEvent>().Subscribe(gains.Add, true);
                bench.Board.CoolingPerFrame = 0;
                bench.Board.SetAnalogIn(1, 2.5);
                bench.Board.SetTemperature(1, 100);
                bench.Exchange();
                var p1 = bench.Controller.GetPressureSensor("P1");
                var zone = bench.Controller.GetTemperatureZone("RotaryValve");
                Assert.Equal(25, p1.Value, 6);

                p1.LoadCalibrationSetpoints();
                Assert.Equal(10, p1.GainSetpoint);
                p1.GainSetpoint = 4;
                p1.ZeroSetpoint = 1;
                p1.ApplyCalibrationSetpoints();
                zone.Zero.SetValue(-5);

                Assert.Equal(11, p1.Value, 6);
                Assert.Equal(95, zone.Value, 6);
                Assert.Equal("P1", Assert.Single(gains).PropertyName);
                bench.Controller.SaveCalibrationData();

                using (var reloaded = new UnicardBench(calibrationPath: bench.CalibrationPath))
                {
                    reloaded.Board.CoolingPerFrame = 0;
                    reloaded.Board.SetAnalogIn(1, 2.5);
                    reloaded.Board.SetTemperature(1, 100);
                    reloaded.Exchange();

                    Assert.Equal(4, reloaded.Controller.GetPressureSensor("P1").Gain.Value);
                    Assert.Equal(11, reloaded.Controller.GetPressureSensor("P1").Value, 6);
                    Assert.Equal(95, reloaded.Controller.GetTemperatureZone("RotaryValve").Value, 6);
                }
            }
        }
    }
}
