// Stand-in for Telerik.Windows.Controls.GridView.GridViewCell (Telerik is not served by the package registry).
using System.Windows.Controls;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// The cell a GridViewColumn draws into: a view over the WPF DataGridCell that hosts the element.
    /// </summary>
    public class GridViewCell
    {
        private readonly DataGridCell _Cell;

        internal GridViewCell(DataGridCell cell)
        {
            _Cell = cell;
        }

        /// <summary>
        /// The element the cell shows now (null before the column first created one).
        /// </summary>
        public object Content => _Cell.Content;
    }
}
