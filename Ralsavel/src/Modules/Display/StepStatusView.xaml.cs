using System.Windows.Controls;

namespace Ralsavel.Modules.Display
{
    /// <summary>
    /// Interaction logic for StepStatusView.xaml
    /// </summary>
    public partial class StepStatusView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the markup; this view adds no logic of its own.
        /// </summary>
        public StepStatusView()
        {
            InitializeComponent();
        }
    }
}
