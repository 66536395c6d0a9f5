/*
 * Base for maps from a method type to its item parameters. Every entry gets a running index and
 * the MethodViewItemMap given to the constructor.
 */
using Belrador.Common.Modules.Map.Base;
using Belrador.Common.Modules.Method.Item;
using Belrador.MVVM.ViewModels.Base;

namespace Belrador.Common.Modules.Method.Maps
{
    public abstract class MethodMapBase<TMethodType, TViewType> : GenericMapBase<TMethodType, IMethodItemParameters<TMethodType, TViewType>>
    {
        /// <summary>
        /// Method indexes start at 1: the first AddMapItem call gets 1, the next gets 2.
        /// </summary>
        private int _Index = 1;
        private MethodViewItemMap<TMethodType, TViewType> _MethodViewItemMap = new MethodViewItemMap<TMethodType, TViewType>();

        public MethodMapBase(MethodViewItemMap<TMethodType, TViewType> methodViewItemMap) => _MethodViewItemMap = methodViewItemMap;

        protected void AddMapItem(TMethodType methodType, MethodItemViewMapBase<TMethodType, TViewType> methodViewMap, IFileViewModelBase viewModel)
        {
            var parameters = new MethodItemParameters<TMethodType, TViewType>(_Index++, methodViewMap, _MethodViewItemMap, viewModel);
            AddMapItem(methodType, parameters);
        }
    }
}
