/*
 * Code-behind for a WPF user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Ralsavel.Modules.Configuration
{
    public partial class TabConfigurationView : UserControl
    {
        public TabConfigurationView()
        {
            InitializeComponent();
        }
    }
}
