using Belrador.Common.Modules.Method.ViewItem;
using Belrador.MVVM.ViewModels.Base;
using System.Collections.Generic;

namespace Belrador.Common.Modules.Method.Item
{
    /// <summary>
    /// One method: its file extension, position, type, view model and views.
    /// </summary>
    public interface IMethodItem<TMethodType, TViewType>
    {
        string Extension { get; }

        int Index { get; }

        TMethodType MethodType { get; }

        IFileViewModelBase ViewModel { get; }

        IEnumerable<IMethodViewItem<TMethodType, TViewType>> Views { get; }
    }
}
