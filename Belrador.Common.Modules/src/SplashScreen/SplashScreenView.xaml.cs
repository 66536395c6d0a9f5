using System.Windows;

namespace Belrador.Common.Modules.SplashScreen
{
    /// <summary>
    /// The start-up window: a title and the current start-up status. It has no window controls
    /// until ShowWindowControls, so it closes itself unless start-up fails.
    /// </summary>
    public partial class SplashScreenView : Window
    {
        public SplashScreenView()
        {
            InitializeComponent();
        }

        internal void SetTitle(string title)
        {
            Title = title;
            TitleText.Text = title;
        }

        internal void SetStatus(string message) => StatusText.Text = message;

        internal void ShowWindowControls()
        {
            WindowStyle = WindowStyle.SingleBorderWindow;
            Topmost = false;
            CloseButton.Visibility = Visibility.Visible;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e) => Close();
    }
}
