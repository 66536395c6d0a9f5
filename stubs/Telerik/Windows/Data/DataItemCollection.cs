// Stand-in for Telerik.Windows.Data.DataItemCollection, the Items of a RadGridView (Telerik is not served by the package registry).
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Controls;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// The items a grid shows, in display order, over the grid's own ItemCollection; CollectionChanged
    /// is raised when the items change.
    /// </summary>
    public class DataItemCollection : IEnumerable, INotifyCollectionChanged
    {
        private readonly ItemCollection _Items;

        internal DataItemCollection(ItemCollection items)
        {
            _Items = items;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { ((INotifyCollectionChanged)_Items).CollectionChanged += value; }
            remove { ((INotifyCollectionChanged)_Items).CollectionChanged -= value; }
        }

        /// <summary>
        /// The position of the item in display order, or -1 when the grid does not show it.
        /// </summary>
        public int IndexOf(object item)
        {
            return _Items.IndexOf(item);
        }

        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable)_Items).GetEnumerator();
        }
    }
}
