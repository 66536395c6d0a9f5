using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Belrador.SL2.Interfaces;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// Follows the IsSafetyTripped state of the zones it listens to and lists the tripped ones by
    /// name. The zones change on the board's timer thread, so the list is locked.
    /// </summary>
    public class SafetyTrips : ISafetyTrips, IDisposable
    {
        private readonly List<TemperatureZone> _Zones = new List<TemperatureZone>();
        private readonly HashSet<string> _Tripped = new HashSet<string>();

        /// <param name="ownerName">The owning controller's name; not kept, nothing reads it.</param>
        public SafetyTrips(string ownerName)
        {
        }

        public void AddListeners(IEnumerable<TemperatureZone> zones)
        {
            foreach (var zone in zones)
            {
                _Zones.Add(zone);
                zone.PropertyChanged += Zone_PropertyChanged;
                Update(zone);
            }
        }

        public IEnumerator<string> GetEnumerator()
        {
            lock (_Tripped) return _Tripped.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            foreach (var zone in _Zones)
                zone.PropertyChanged -= Zone_PropertyChanged;
            _Zones.Clear();
        }

        private void Zone_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(TemperatureZone.IsSafetyTripped))
                Update((TemperatureZone)sender);
        }

        private void Update(TemperatureZone zone)
        {
            lock (_Tripped)
            {
                if (zone.IsSafetyTripped)
                    _Tripped.Add(zone.Name);
                else
                    _Tripped.Remove(zone.Name);
            }
        }
    }
}
