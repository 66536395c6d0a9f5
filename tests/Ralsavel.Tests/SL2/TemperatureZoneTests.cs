/*
 * Checks a temperature zone's heater power against its setpoint and heater maximum, the PWM table
 * at full power, and the latched safety trip when a zone passes its limit. Each case builds a
 * fresh UnicardBench, sets temperatures on the board, runs frame exchanges and reads the zone
 * through the controller.
 */
using System.Collections.Generic;
using System.Linq;
using Belrador.SL2.Controllers.TemperatureZones;
using Belrador.SL2.Models;
using Belrador.SLX.Events;
using Xunit;

namespace Ralsavel.Tests.SL2
{
    public class TemperatureZoneTests
    {
        /// <summary>
        /// With the setpoint at 100, power equals the heater maximum (255 or 100) at 20 degrees, is
        /// 128 of 255 at 95, and is 0 at 100.
        /// </summary>
        [Theory]
        [InlineData(20, 255, 255)]
        [InlineData(20, 100, 100)]
        [InlineData(95, 255, 128)]
        [InlineData(100, 255, 0)]
        public void HeaterPower_IsProportionalBelowSetpoint_AndCappedByHeaterMax(double temperature, byte heaterMax, byte expectedPower)
        {
            using (var bench = new UnicardBench())
            {
                // With cooling at zero, the controller reads exactly the temperature that was set.
                bench.Board.CoolingPerFrame = 0;
                bench.Board.SetTemperature(1, temperature);
                // One exchange brings the temperature into the controller before the setpoint and
                // maximum are set.
                bench.Exchange();
                var zone = (TemperatureZone)bench.Controller.GetTemperatureZone("RotaryValve");

                zone.Controller.SetSetpoint(100);
                zone.Controller.SetHeaterMax(heaterMax);

                Assert.Equal(expectedPower, zone.HeaterPower);
            }
        }

        [Fact]
        public void FullPower255_IsOnInEverySlot()
        {
            var table = new PWMLookUpTable();

            // At 255, every one of ten successive pulses is on.
            for (var slot = 0; slot < 10; slot++)
                Assert.True(table.GetNextPulse(255));
        }

        [Fact]
        public void ZonePastItsSafetyLimit_TripsSafety_AndHoldsItsHeaterOff()
        {
            using (var bench = new UnicardBench())
            {
                var events = new List<SafetyEventArgs>();
                bench.EventAggregator.GetEvent<SafetyEvent>().Subscribe(events.Add, true);
                // Sample is also set to 450, over its 400 limit, but with safety disabled it must
                // not trip, which leaves RotaryValve as the only trip.
                bench.Controller.Configure("Sample").IsSafetyEnabled = false;
                var zone = (TemperatureZone)bench.Controller.GetTemperatureZone("RotaryValve");
                zone.Controller.SetSetpoint(500);
                zone.Controller.SetHeaterMax(255);
                bench.Board.SetTemperature(1, 450);
                bench.Board.SetTemperature(3, 450);

                // One exchange reads both 450 readings against the 400 limits in BoardXml.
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

                // No second event is raised, because the latched trip is not published again.
                Assert.Single(events);
                Assert.Equal(0, zone.HeaterPower);
            }
        }
    }
}
