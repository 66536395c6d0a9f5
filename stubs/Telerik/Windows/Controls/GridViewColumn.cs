// Stand-in for Telerik.Windows.Controls.GridViewColumn (Telerik is not served by the package registry):
// a WPF DataGridColumn whose cells a subclass creates.
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A column of a RadGridView. DataControl is the grid it was added to (null before and after),
    /// and its change is raised through OnPropertyChanged("DataControl").
    /// </summary>
    public abstract class GridViewColumn : DataGridColumn, INotifyPropertyChanged
    {
        private RadGridView _DataControl;

        public event PropertyChangedEventHandler PropertyChanged;

        public RadGridView DataControl
        {
            get => _DataControl;
            internal set
            {
                if (_DataControl == value) return;
                _DataControl = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(DataControl)));
            }
        }

        /// <summary>
        /// The element a cell shows for the data item; the cell's current element is in cell.Content.
        /// </summary>
        public abstract FrameworkElement CreateCellElement(GridViewCell cell, object dataItem);

        /// <summary>
        /// The element a cell shows while it is edited; by default the one it shows otherwise.
        /// </summary>
        public virtual FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            return CreateCellElement(cell, dataItem);
        }

        /// <summary>
        /// Has every generated cell of the column create its element again.
        /// </summary>
        public void Refresh()
        {
            if (DataControl == null) return;
            foreach (object item in DataControl.Items)
            {
                if (GetCellContent(item)?.Parent is DataGridCell cell)
                    cell.Content = CreateCellElement(new GridViewCell(cell), item);
            }
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            PropertyChanged?.Invoke(this, args);
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            return CreateCellElement(new GridViewCell(cell), dataItem);
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return CreateCellEditElement(new GridViewCell(cell), dataItem);
        }
    }
}
