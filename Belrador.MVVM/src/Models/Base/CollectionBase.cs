using System.Collections.ObjectModel;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// Observable list of rows, raising CollectionChanged as rows are added or removed.
    /// </summary>
    public class CollectionBase<TItem> : ObservableCollection<TItem> where TItem : CollectionItemBase
    {
        public CollectionBase() : base()
        {
        }
    }
}
