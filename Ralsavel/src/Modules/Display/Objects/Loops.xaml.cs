/*
 * WPF user control for the loops; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Ralsavel.Modules.Display.Objects
{
    /// <summary>
    /// Interaction logic for Loops.xaml
    /// </summary>
    public partial class Loops : UserControl
    {
        #region Construction

        public Loops()
        {
            InitializeComponent();
        }

        #endregion Construction
    }
}
