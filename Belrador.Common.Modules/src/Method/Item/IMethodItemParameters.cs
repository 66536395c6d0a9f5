using Belrador.Common.Modules.Method.Maps;
using Belrador.MVVM.ViewModels.Base;

namespace Belrador.Common.Modules.Method.Item
{
    /// <summary>
    /// What a MethodItem is built from: the method's views and the shared view-item map.
    /// </summary>
    public interface IMethodItemParameters<TMethodType, TViewType>
    {
        string Extension { get; }

        int Index { get; }

        TMethodType MethodType { get; }

        IFileViewModelBase ViewModel { get; }

        MethodItemViewMapBase<TMethodType, TViewType> MethodViewMap { get; }

        MethodViewItemMap<TMethodType, TViewType> MethodViewItemMap { get; }
    }
}
