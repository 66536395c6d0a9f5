/*
 * Static debug timer. Start replaces the shared stopwatch and writes its starting ticks.
 * WriteTicks and WriteMS print the elapsed time to debug output, and do nothing before the first
 * Start.
 */
using System.Diagnostics;

namespace Belrador.SL2
{
    public static class MyStopWatch
    {
        private static Stopwatch _Stp;

        public static void Start()
        {
            _Stp = Stopwatch.StartNew();
            Debug.WriteLine(_Stp.ElapsedTicks);
        }

        public static void WriteTicks()
        {
            if (_Stp != null)
                Debug.WriteLine(_Stp.ElapsedTicks);
        }

        public static void WriteMS()
        {
            if (_Stp != null)
                Debug.WriteLine(_Stp.ElapsedMilliseconds);
        }
    }
}
