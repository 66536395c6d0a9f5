using System.ComponentModel;

namespace Belrador.MVVM.ViewModels.Base
{
    /// <summary>
    /// A view model over a model kept in a file, whatever the model type.
    /// </summary>
    public interface IFileViewModelBase : INotifyPropertyChanged
    {
    }
}
