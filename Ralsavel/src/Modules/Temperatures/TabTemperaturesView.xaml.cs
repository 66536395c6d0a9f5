/*
 * Code-behind for a tab user control whose constructor only loads the XAML layout; there is no
 * other logic.
 */
using System.Windows.Controls;

namespace Ralsavel.Modules.Temperatures
{
    /// <summary>
    /// Interaction logic for TabTemperaturesView.xaml
    /// </summary>
    public partial class TabTemperaturesView : UserControl
    {

        public TabTemperaturesView()
        {
            InitializeComponent();
           
        }
    }
}
