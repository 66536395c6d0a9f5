/*
 * Code-behind for the ten-port loop valve display; it only loads the control's XAML markup.
 */
using System.Windows.Controls;

namespace Ralsavel.Modules.Display
{
    public partial class TenPortLoopValveDisplayView : UserControl
    {
        #region Constructors

        public TenPortLoopValveDisplayView()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
