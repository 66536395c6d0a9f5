using Belrador.MVVM.ViewModels.Base;

namespace Belrador.MVVM.ViewModels
{
    /// <summary>
    /// A file view model over a TModel.
    /// </summary>
    public interface IFileViewModel<TModel> : IFileViewModelBase
    {
    }
}
