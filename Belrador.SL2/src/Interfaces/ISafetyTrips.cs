using System.Collections.Generic;

namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// The names of the temperature zones whose safety is tripped now.
    /// </summary>
    public interface ISafetyTrips : IEnumerable<string>
    {
    }
}
