using Prism.Mvvm;
using System;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// Model holding one collection of rows, never null after construction. The setter is
    /// public so XmlSerializer can read the collection back.
    /// </summary>
    [Serializable]
    public abstract class CollectionModelBase<TCollection, TItem> : BindableBase
        where TCollection : CollectionBase<TItem>, new()
        where TItem : CollectionItemBase
    {
        private TCollection _Collection = new TCollection();

        public TCollection Collection
        {
            get { return _Collection; }
            set { SetProperty(ref _Collection, value); }
        }
    }
}
