using System.Windows.Controls;

namespace Ralsavel.Modules.Backflush
{
    /// <summary>
    /// Interaction logic for BackflushWizardView.xaml
    /// </summary>
    public partial class BackflushWizardView : UserControl
    {
        /// <summary>
        /// Code-behind only; the layout is defined in XAML.
        /// </summary>
        public BackflushWizardView()
        {
            InitializeComponent();
        }
    }
}
