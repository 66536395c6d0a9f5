/*
 * Wraps one method's parameters and builds its list of view items once, in the constructor. All
 * view items of the method share one CurrentMethodChangedSubscriber created with the given filter,
 * so a single published current-method change reaches all of them. Each view is also registered in
 * the shared MethodViewItemMap. The other properties read straight through to the parameters
 * object.
 */
using Belrador.Common.Modules.Method.Maps;
using Belrador.Common.Modules.Method.Models;
using Belrador.Common.Modules.Method.ViewItem;
using Belrador.MVVM.Models.Base;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Modules.Method.Item
{
    public sealed class MethodItem<TMethodType, TViewType> : EventAggregatorBindableBase, IMethodItem<TMethodType, TViewType>
    {
        private IMethodItemParameters<TMethodType, TViewType> _Parameters;

        public MethodItem(IEventAggregator eventAggregator, IMethodItemParameters<TMethodType, TViewType> parameters, string filter) : base(eventAggregator)
        {
            // Must be set before CreateViews runs, because CreateViews reads ViewModel, which
            // reads _Parameters.
            _Parameters = parameters;
            Views = CreateViews(parameters.MethodViewMap, parameters.MethodViewItemMap, filter);
        }

        /*PROPERTIES****************************************************************/
        public string Extension { get => _Parameters.Extension; }
        public int Index { get => _Parameters.Index; }
        public TMethodType MethodType { get => _Parameters.MethodType; }
        public IFileViewModelBase ViewModel { get => _Parameters.ViewModel; }
        public IEnumerable<IMethodViewItem<TMethodType, TViewType>> Views { get; }

        /*METHODS*******************************************************************/

        private IEnumerable<IMethodViewItem<TMethodType, TViewType>> CreateViews(MethodItemViewMapBase<TMethodType, TViewType> viewMap, MethodViewItemMap<TMethodType, TViewType> viewItemMap, string filter)
        {
            // A null or empty view map throws ArgumentException, so a constructed method item
            // always has at least one view.
            if (viewMap == null || !viewMap.Any()) throw new ArgumentException("viewMap cannot be null or empty");

            var currentMethodChangedSubscriber = new CurrentMethodChangedSubscriber(EventAggregator, filter);

            var views = new List<IMethodViewItem<TMethodType, TViewType>>();
            foreach (var parameters in viewMap)
            {
                // Views are created in the order viewMap enumerates its entries and are registered
                // before being added to the list.
                var methodViewItem = new MethodViewItem<TMethodType, TViewType>(EventAggregator, ViewModel, parameters, currentMethodChangedSubscriber);
                viewItemMap.MapMethodViewItem(methodViewItem);
                views.Add(methodViewItem);
            }
            return views;
        }
    }
}
