/*
 * Code-behind for a WPF user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Ralsavel.Modules.ApplicationStatus
{
    public partial class ApplicationStatusView : UserControl
    {
        public ApplicationStatusView()
        {
            InitializeComponent();
        }
    }
}
