using System.Collections.Generic;
using Belrador.SL2.Models;

namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// The comports in use, one item per board link.
    /// </summary>
    public interface IComports : IEnumerable<ComportItem>
    {
    }
}
