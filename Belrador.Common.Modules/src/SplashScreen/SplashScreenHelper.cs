using System;
using System.Threading;

namespace Belrador.Common.Modules.SplashScreen
{
    /// <summary>
    /// Runs the splash window, which lives on its own thread: Show is called on that thread,
    /// every other member from any thread and is passed on to the window's dispatcher. The two
    /// handles let the other threads wait until the window is shown and until it has closed.
    /// </summary>
    public static class SplashScreenHelper
    {
        #region Fields

        /// <summary>
        /// How long the splash stays up at least when Show is asked for a minimum time.
        /// </summary>
        private static readonly TimeSpan _MinimumTime = TimeSpan.FromSeconds(3);

        private static DateTime _ShownAt;

        private static bool _ShowSplashScreenMinimumTime;

        #endregion

        #region Properties

        /// <summary>
        /// Created at once, so a thread can wait on it before the splash thread has run.
        /// </summary>
        public static EventWaitHandle IsSplashScreenShown { get; } = new ManualResetEvent(false);

        public static EventWaitHandle IsSplashScreenClosed { get; } = new ManualResetEvent(false);

        public static SplashScreenView SplashScreen { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Shows SplashScreen with title; call it on the thread that created the window.
        /// </summary>
        public static void Show(string title, bool showSplashScreenMinimumTime)
        {
            _ShowSplashScreenMinimumTime = showSplashScreenMinimumTime;
            _ShownAt = DateTime.Now;

            SplashScreen.Closed += (s, e) => SetHandle(IsSplashScreenClosed);
            SplashScreen.SetTitle(title);
            SplashScreen.Show();

            SetHandle(IsSplashScreenShown);
        }

        public static void ShowStartUpStatus(string message)
            => Invoke(() => SplashScreen.SetStatus(message));

        /// <summary>
        /// Lets the user read and close the splash, after a start-up error.
        /// </summary>
        public static void ShowWindowControls()
            => Invoke(() => SplashScreen.ShowWindowControls());

        /// <summary>
        /// Closes the splash, once it has been up for the minimum time when that was asked for.
        /// </summary>
        public static void Close()
        {
            var remaining = _MinimumTime - (DateTime.Now - _ShownAt);
            if (_ShowSplashScreenMinimumTime && remaining > TimeSpan.Zero)
                Thread.Sleep(remaining);

            Invoke(() => SplashScreen.Close());
        }

        /// <summary>
        /// Does nothing while there is no splash window, as when it never showed.
        /// </summary>
        private static void Invoke(Action action)
        {
            var dispatcher = SplashScreen?.Dispatcher;
            if (dispatcher == null || dispatcher.HasShutdownStarted) return;

            dispatcher.Invoke(action);
        }

        /// <summary>
        /// The waiting side disposes a handle once it is done with it; setting it then is moot.
        /// </summary>
        private static void SetHandle(EventWaitHandle handle)
        {
            try
            {
                handle.Set();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        #endregion
    }
}
