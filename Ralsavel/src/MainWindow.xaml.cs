/*
 * Main window code-behind: it sets a versioned title and waits for the splash window to close
 * before activating itself. On closing, it has the instrument view model set the valves to idle.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.Reflection;
using Belrador.Common.Modules.SplashScreen;

namespace Ralsavel
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {        
        public MainWindow()
        {
            InitializeComponent();

            var appVersion = Assembly.GetEntryAssembly().GetName().Version;

            Title = string.Format("{0} - {1}", "Belrador 7032D", appVersion);

            Loaded += MainWindow_Loaded;

            Closing += MainWindow_Closing;
        }

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {            
            MyInstrumentViewModel.CleanUp();

            // Holds the UI thread for one second after CleanUp before the close continues.
            System.Threading.Thread.Sleep(1000);
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribed first so this handler runs only once; the wait below is bounded to ten
            // seconds.
            Loaded -= MainWindow_Loaded;

            SplashScreenHelper.IsSplashScreenClosed?.WaitOne(10000);
            SplashScreenHelper.IsSplashScreenClosed?.Dispose();

            Debug.WriteLine("1) DONE!", DateTime.Now.ToString());

            // Activation is queued at ContextIdle, so it runs after pending layout and rendering
            // and brings this window forward once the splash is gone.
            Dispatcher.BeginInvoke(new Action(() => Activate()),
                System.Windows.Threading.DispatcherPriority.ContextIdle, null);
        }
    }
}
