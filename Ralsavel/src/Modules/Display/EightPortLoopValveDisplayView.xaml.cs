/*
 * Code-behind for the eight-port loop valve display; it only loads the control's XAML markup.
 */
using System.Windows.Controls;

namespace Ralsavel.Modules.Display
{
    public partial class EightPortLoopValveDisplayView : UserControl
    {
        #region Constructors

        public EightPortLoopValveDisplayView()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
