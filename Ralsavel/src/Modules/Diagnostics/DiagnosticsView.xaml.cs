using System.Windows.Controls;

namespace Ralsavel.Modules.Diagnostics
{
    /// <summary>
    /// Interaction logic for DiagnosticsView.xaml
    /// </summary>
    public partial class DiagnosticsView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the markup; this view adds no logic of its own.
        /// </summary>
        public DiagnosticsView()
        {
            InitializeComponent();
        }
    }
}
