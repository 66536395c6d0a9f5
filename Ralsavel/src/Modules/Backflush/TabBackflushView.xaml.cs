using System.Windows.Controls;

namespace Ralsavel.Modules.Backflush
{
    /// <summary>
    /// Interaction logic for TabBackflushView.xaml
    /// </summary>
    public partial class TabBackflushView : UserControl
    {
        /// <summary>
        /// Code-behind only; the layout is defined in XAML.
        /// </summary>
        public TabBackflushView()
        {
            InitializeComponent();
        }
    }
}
