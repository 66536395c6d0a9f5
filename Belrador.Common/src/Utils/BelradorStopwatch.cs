using System.Diagnostics;

namespace Belrador.Common.Utils
{
    /// <summary>
    /// Stopwatch semantics as callers rely on them: Reset and Stop leave it not running, Restart
    /// starts again from zero.
    /// </summary>
    public class BelradorStopwatch : Stopwatch
    {
    }
}
