using System.ComponentModel;

namespace Belrador.Common.Modules.Navigation.Button
{
    /// <summary>
    /// A selectable navigation button; listeners follow IsSelected through PropertyChanged.
    /// </summary>
    public interface INavButton : INotifyPropertyChanged
    {
        bool IsSelected { get; }
    }
}
