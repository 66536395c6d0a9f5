using System;
using System.Collections.Generic;

namespace Belrador.Common.Modules.Navigation.Maps
{
    /// <summary>
    /// For each view, the UniqueIds of the nav entries that show it, in the order they were
    /// created. One map per view type for the whole program.
    /// </summary>
    public sealed class NavigationMap<TView>
    {
        #region Fields

        private readonly Dictionary<TView, List<Guid>> _NavigationIds = new Dictionary<TView, List<Guid>>();

        #endregion

        #region Constructors

        static NavigationMap() => Instance = new NavigationMap<TView>();

        private NavigationMap()
        {
        }

        #endregion

        #region Properties

        public static NavigationMap<TView> Instance { get; }

        public IEnumerable<Guid> this[TView view] => _NavigationIds[view];

        #endregion

        #region Methods

        public bool ContainsKey(TView view) => _NavigationIds.ContainsKey(view);

        internal void Add(TView view, Guid navigationId)
        {
            if (!_NavigationIds.TryGetValue(view, out var ids))
                _NavigationIds.Add(view, ids = new List<Guid>());

            ids.Add(navigationId);
        }

        #endregion
    }
}
