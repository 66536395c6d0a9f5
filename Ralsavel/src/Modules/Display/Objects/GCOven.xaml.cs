/*
 * WPF user control for a GC oven; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Ralsavel.Modules.Display.Objects
{
    /// <summary>
    /// Interaction logic for GCOven.xaml
    /// </summary>
    public partial class GCOven : UserControl
    {
        #region Construction

        public GCOven()
        {
            InitializeComponent();
        }

        #endregion Construction
    }
}
