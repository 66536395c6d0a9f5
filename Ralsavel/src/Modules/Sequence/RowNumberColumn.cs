/*
 * Supplies a grid column that shows each row's 1-based position in the grid's item list instead of
 * a value from the data item. Cell text is computed when the cell is created. Once the column is
 * attached to a grid, adds and removes in that grid's items trigger a refresh so the numbers below
 * the changed row shift.
 */
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using System.Windows.Controls;

namespace Ralsavel.Modules.Sequence
{
    class RowNumberColumn : Telerik.Windows.Controls.GridViewColumn
    {
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            // The existing TextBlock is reused when the cell already holds one.
            TextBlock element = cell.Content as TextBlock;

            if (element == null)
            {
                element = new TextBlock();
            }

            // With no grid attached there is no index to look up, so the text is left as it is.
            if (DataControl == null) return element;

            // The first item has index 0 and shows "1"; an item not found gives IndexOf -1 and
            // shows "0".
            element.Text = string.Format("{0}", DataControl.Items.IndexOf(dataItem) + 1);

            return element;
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);

            if (args.PropertyName == "DataControl")
            {
                if (DataControl != null && DataControl.Items != null)
                {
                    // Only Add and Remove refresh the column; other collection actions leave the
                    // numbers unchanged.
                    DataControl.Items.CollectionChanged += (s, e) =>
                    {
                        if (e.Action == NotifyCollectionChangedAction.Remove || 
                            e.Action == NotifyCollectionChangedAction.Add)
                        {
                            Refresh();
                        }
                    };
                }
            }
        }
    }
}
