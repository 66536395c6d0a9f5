// Stand-in for Telerik.Windows.Controls.RadGridView (Telerik is not served by the package registry):
// WPF's own DataGrid with Telerik's Items, Copying and Pasting.
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A DataGrid whose GridViewColumns know their grid (DataControl), that raises Copying before it
    /// copies the selected cells and Pasting before it pastes clipboard text into the cells from the
    /// current one on; a handler that sets Cancel stops either. Elements written inside it in XAML
    /// are its columns.
    /// </summary>
    [ContentProperty("Columns")]
    public class RadGridView : DataGrid
    {
        private readonly DataItemCollection _Items;

        public RadGridView()
        {
            _Items = new DataItemCollection(base.Items);
            Columns.CollectionChanged += Columns_CollectionChanged;
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, Paste_Executed));
        }

        public event EventHandler<GridViewClipboardEventArgs> Copying;

        public event EventHandler<GridViewClipboardEventArgs> Pasting;

        /// <summary>
        /// The items the grid shows, in display order.
        /// </summary>
        public new DataItemCollection Items => _Items;

        protected override void OnExecutedCopy(ExecutedRoutedEventArgs args)
        {
            var e = new GridViewClipboardEventArgs();
            Copying?.Invoke(this, e);
            if (e.Cancel)
            {
                args.Handled = true;
                return;
            }
            base.OnExecutedCopy(args);
        }

        /// <summary>
        /// Pastes tab-separated clipboard lines into the rows and columns from the current cell on,
        /// through each column's clipboard binding; cells past the last row or column are dropped.
        /// </summary>
        private void Paste_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;
            var e = new GridViewClipboardEventArgs();
            Pasting?.Invoke(this, e);
            if (e.Cancel || IsReadOnly || CurrentCell.Column == null || !Clipboard.ContainsText())
                return;

            string[] lines = Clipboard.GetText().TrimEnd('\r', '\n').Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            int row = base.Items.IndexOf(CurrentCell.Item);
            for (int i = 0; i < lines.Length && row + i < base.Items.Count; i++)
            {
                string[] cells = lines[i].Split('\t');
                for (int j = 0; j < cells.Length && CurrentCell.Column.DisplayIndex + j < Columns.Count; j++)
                {
                    DataGridColumn column = ColumnFromDisplayIndex(CurrentCell.Column.DisplayIndex + j);
                    if (!column.IsReadOnly)
                        column.OnPastingCellClipboardContent(base.Items[row + i], cells[j]);
                }
            }
        }

        private void Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (var column in e.OldItems)
                    if (column is GridViewColumn gridViewColumn)
                        gridViewColumn.DataControl = null;
            if (e.NewItems != null)
                foreach (var column in e.NewItems)
                    if (column is GridViewColumn gridViewColumn)
                        gridViewColumn.DataControl = this;
        }
    }
}
