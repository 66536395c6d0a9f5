/*
 * Registry of created view items keyed by view type, filled by MethodItem as it builds each view.
 */
using Belrador.Common.Modules.Map.Base;
using Belrador.Common.Modules.Method.ViewItem;
using System;
using System.Diagnostics;

namespace Belrador.Common.Modules.Method.Maps
{
    public sealed class MethodViewItemMap<TMethodType, TViewType> : GenericMapBase<TViewType, IMethodViewItem<TMethodType, TViewType>>
    {
        public MethodViewItemMap() { }

        internal void MapMethodViewItem(IMethodViewItem<TMethodType, TViewType> methodViewItem)
        {
            if (methodViewItem == null) throw new ArgumentNullException(nameof(methodViewItem));
            try
            {
                AddMapItem(methodViewItem.ViewType, methodViewItem);
            }
            catch (Exception ex)
            {
                // Exceptions from AddMapItem go to debug output and are swallowed, so MethodItem
                // goes on creating the remaining views. A null item still throws.
                Debug.WriteLine(ex.Message);
            }
        }
    }
}
