using System.Windows.Controls;

namespace Ralsavel.Modules.Display
{
    /// <summary>
    /// Interaction logic for TabDisplayView.xaml
    /// </summary>
    public partial class TabDisplayView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the markup; this view adds no logic of its own.
        /// </summary>
        public TabDisplayView()
        {
            InitializeComponent();
        }
    }
}
