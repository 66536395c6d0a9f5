/*
 * Code-behind for the pressurize display view; it only loads its XAML.
 */
namespace Ralsavel.Modules.Pressurize {
    using System.Windows.Controls;

    public partial class PressurizeDisplayView : UserControl
    {
        public PressurizeDisplayView()
        {
            InitializeComponent();
        }
    }
}
