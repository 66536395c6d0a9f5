/*
 * Code-behind for the pressurize wizard view; it only loads its XAML.
 */
namespace Ralsavel.Modules.Pressurize {
    using System.Windows.Controls;

    public partial class PressurizeWizardView : UserControl
    {
        public PressurizeWizardView()
        {
            InitializeComponent();
        }
    }
}
