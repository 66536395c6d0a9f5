using Belrador.Common.Modules.Navigation.Button;
using System.ComponentModel;

namespace Belrador.Common.Modules.Method.ViewItem
{
    /// <summary>
    /// One view of one method, found by its view type and connected to its navigation button.
    /// </summary>
    public interface IMethodViewItem<TMethodType, TViewType> : IMethodViewItem, INotifyPropertyChanged
    {
        TViewType ViewType { get; }

        void ConnectNavigation(INavButton navButton);
    }
}
