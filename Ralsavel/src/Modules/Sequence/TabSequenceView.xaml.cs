using System.Windows.Controls;

namespace Ralsavel.Modules.Sequence
{
    /// <summary>
    /// Interaction logic for TabSequenceView.xaml
    /// </summary>
    public partial class TabSequenceView : UserControl
    {
        /// <summary>
        /// Has no behavior beyond loading its XAML.
        /// </summary>
        public TabSequenceView()
        {
            InitializeComponent();
        }
    }
}
