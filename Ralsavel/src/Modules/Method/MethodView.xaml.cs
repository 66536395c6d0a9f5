/*
 * Code-behind that builds this user control's XAML-defined content when constructed.
 */
using System.Windows.Controls;

namespace Ralsavel.Modules.Method
{
    public partial class MethodView : UserControl
    {
        public MethodView()
        {
            InitializeComponent();
        }
    }
}
