/*
 * Code-behind that builds the override tab's XAML-defined content when constructed.
 */
using System.Windows.Controls;

namespace Ralsavel.Modules.Override
{
    public partial class TabOverrideView : UserControl
    {
        public TabOverrideView()
        {
            InitializeComponent();
        }
    }
}
