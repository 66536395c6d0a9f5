using System.Windows.Controls;

namespace Ralsavel.Modules.Temperatures
{
    /// <summary>
    /// Interaction logic for TemperaturesView.xaml
    /// </summary>
    public partial class TemperaturesView : UserControl
    {

        /// <summary>
        /// Code-behind only loads the XAML.
        /// </summary>
        public TemperaturesView()
        {
            InitializeComponent();
        }
    }
}
