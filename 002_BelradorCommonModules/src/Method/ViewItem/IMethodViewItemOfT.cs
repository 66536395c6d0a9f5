using Belrador.Common.Modules.Navigation.Button;
using System.ComponentModel;

namespace Belrador.Common.Modules.Method.ViewItem
{
    /// <summary>
    /// One view of one method; IsVisible follows its method being current and its navigation
    /// button being selected.
    /// </summary>
    public interface IMethodViewItem<TMethodType, TViewType> : IMethodViewItem, INotifyPropertyChanged
    {
        string Extension { get; }

        int Index { get; }

        bool IsDefault { get; }

        bool IsVisible { get; }

        TMethodType MethodType { get; }

        string NavButtonHeader { get; }

        INotifyPropertyChanged ViewModel { get; }

        string ViewTitle { get; }

        TViewType ViewType { get; }

        void ConnectNavigation(INavButton navButton);
    }
}
