using Belrador.MVVM.ViewModels.Base;

namespace Belrador.MVVM.ViewModels
{
    /// <summary>
    /// A file view model that can hand out a snapshot of its model.
    /// </summary>
    public interface IFileViewModel<TModel> : IFileViewModelBase
    {
        /// <summary>
        /// A shallow copy, so later edits to the view model do not change it.
        /// </summary>
        TModel ShallowCloneOfUnderLyingModel();
    }
}
