/*
 * Immutable description of one method: its index, its view map, the shared view-item map and the
 * file view model. MethodType and Extension are not passed in. They are read from the first entry
 * of the view map, which is why a null or empty map is rejected.
 */
using Belrador.Common.Modules.Method.Maps;
using Belrador.MVVM.ViewModels.Base;
using System;
using System.Linq;

namespace Belrador.Common.Modules.Method.Item
{
    public sealed class MethodItemParameters<TMethodType, TViewType> : IMethodItemParameters<TMethodType, TViewType>
    {
        public MethodItemParameters(int index, MethodItemViewMapBase<TMethodType, TViewType> methodViewMap, MethodViewItemMap<TMethodType, TViewType> methodViewItemMap, IFileViewModelBase viewModel)
        {
            Index = index;
            if (methodViewMap == null || !methodViewMap.Any()) throw new ArgumentException("methodViewMap cannot be null or empty");
            MethodViewMap = methodViewMap;
            MethodViewItemMap = methodViewItemMap;
            // Entries added through MethodItemViewMapBase.AddMapItem all carry that map's method
            // type and extension, so the first entry speaks for all of them.
            MethodType = MethodViewMap.First().MethodType;
            Extension = MethodViewMap.First().Extension;
            ViewModel = viewModel;
        }
        public string Extension { get; }
        public int Index { get; }
        public TMethodType MethodType { get; }
        public IFileViewModelBase ViewModel { get; }
        public MethodItemViewMapBase<TMethodType, TViewType> MethodViewMap { get; }
        public MethodViewItemMap<TMethodType, TViewType> MethodViewItemMap { get; }
    }
}
