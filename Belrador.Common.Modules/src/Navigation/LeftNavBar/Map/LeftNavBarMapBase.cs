using Belrador.Common.Modules.Map.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Factory.Parameters;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.Maps;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Belrador.Common.Modules.Navigation.TopNavBar.Map;
using Belrador.Common.Modules.Process;
using System;
using System.Linq;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Map
{
    /// <summary>
    /// The top-level left nav entries of a program, in the order they are added; subclasses build
    /// them from the processes and view models of the maps they are given.
    /// </summary>
    public abstract class LeftNavBarMapBase<TProcessKey, TView> : GenericMapBase<Guid, ILeftNavBarItemParameters>
    {
        #region Fields

        private readonly ProcessMapBase<TProcessKey> _ProcessMap;

        private readonly ViewModelMapBase<TView> _ViewModelMap;

        private readonly TopNavBarMapBase<TView> _TopNavBarMap;

        private int _NextIndex;

        #endregion

        #region Constructors

        protected LeftNavBarMapBase(ProcessMapBase<TProcessKey> processMap, ViewModelMapBase<TView> viewModelMap, TopNavBarMapBase<TView> topNavBarMap)
        {
            _ProcessMap = processMap;
            _ViewModelMap = viewModelMap;
            _TopNavBarMap = topNavBarMap;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each entry gets the next Index, so entries show in the order they are added.
        /// </summary>
        protected void AddMapItem(ILeftNavBarItemParameters item)
        {
            if (item is LeftNavBarItemParameters<TView> parameters) parameters.Index = _NextIndex;
            _NextIndex++;

            AddMapItem(item.UniqueId, item);
        }

        protected T GetProcess<T>() where T : ProcessBase => _ProcessMap.GetProcess<T>();

        /// <summary>
        /// The first view model of type T in the view model map; throws when there is none.
        /// </summary>
        protected T GetViewModel<T>()
        {
            var viewModels = _ViewModelMap.OfType<T>().ToList();
            if (!viewModels.Any()) throw new InvalidOperationException($"The view model map holds no {typeof(T).Name}");

            return viewModels.First();
        }

        /// <summary>
        /// A factory for the section under the top nav button of that type.
        /// </summary>
        protected LeftNavNavigationSectionFactory<TView> GetNewTopNavChildSectionFactory(TopNavButtonType type)
            => new LeftNavNavigationSectionFactory<TView>(_TopNavBarMap[type].UniqueId);

        /// <summary>
        /// A factory for the entries shown while the left nav button parentUniqueId is selected.
        /// </summary>
        protected LeftNavNavigationSectionFactory<TView> GetNewLeftNavChildSectionFactory(Guid parentUniqueId)
            => new LeftNavNavigationSectionFactory<TView>(parentUniqueId);

        #endregion
    }
}
