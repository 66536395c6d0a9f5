/*
 * Code-behind for the sequence grid view, which builds its XAML and blocks clipboard actions on
 * the grid.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Ralsavel.Modules.Sequence
{
    /// <summary>
    /// Interaction logic for SequenceGridView.xaml
    /// </summary>
    public partial class SequenceGridView : UserControl
    {
        public SequenceGridView()
        {
            InitializeComponent();
        }

        private void RadGridViewSequence_CopyPaste(object sender, GridViewClipboardEventArgs e)
        {
            // Cancelling the event stops the copy or paste from taking place.
            e.Cancel = true;
        }
    }
}
