using Belrador.Common.Modules.Map.Base;

namespace Belrador.Common.Modules.Navigation.TabControl.Map
{
    /// <summary>
    /// The views that have a tab of their own, in tab order; enumerating the map yields them.
    /// </summary>
    public abstract class TabItemViewMapBase<TView> : GenericMapBase<TView, TView>
    {
        #region Methods

        protected void MapViewToTabItem(TView view) => AddMapItem(view, view);

        #endregion
    }
}
