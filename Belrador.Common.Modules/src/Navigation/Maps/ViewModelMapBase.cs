using Belrador.Common.Modules.Map.Base;

namespace Belrador.Common.Modules.Navigation.Maps
{
    /// <summary>
    /// The view model of each view of a program.
    /// </summary>
    public abstract class ViewModelMapBase<TView> : GenericMapBase<TView, object>
    {
        #region Methods

        /// <summary>
        /// The view model mapped to view; throws when none is, or when it is not a T.
        /// </summary>
        public T GetViewModel<T>(TView view) => (T)this[view];

        #endregion
    }
}
