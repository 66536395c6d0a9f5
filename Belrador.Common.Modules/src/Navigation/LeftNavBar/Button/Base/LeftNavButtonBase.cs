using Belrador.Common.Modules.Navigation.Button;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Button.Base
{
    /// <summary>
    /// A selectable left nav entry. Buttons of one group act as radio buttons: selecting one
    /// deselects the others. GroupId Guid.Empty means no group.
    /// </summary>
    public abstract class LeftNavButtonBase<TView> : LeftNavBarItemBase, INavButton
    {
        #region Fields

        private List<LeftNavButtonBase<TView>> _ButtonGroup = new List<LeftNavButtonBase<TView>>();

        private bool _IsSelected;

        #endregion

        #region Constructors

        protected LeftNavButtonBase(IEventAggregator eventAggregator, ILeftNavBarItemParameters parameters, TView view, Guid groupId)
            : base(eventAggregator, parameters)
        {
            View = view;
            GroupId = groupId;
        }

        #endregion

        #region Properties

        public TView View { get; }

        public Guid GroupId { get; }

        public bool HasGroup => GroupId != Guid.Empty;

        /// <summary>
        /// The button is selected before the rest of its group is deselected.
        /// </summary>
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                if (!SetProperty(ref _IsSelected, value)) return;

                if (value)
                    _ButtonGroup.ForEach(q => q.IsSelected = false);

                OnIsSelectedChanged();
            }
        }

        protected bool IsAnyOfGroupSelected => _ButtonGroup.Any(q => q.IsSelected);

        #endregion

        #region Methods

        /// <summary>
        /// The group may contain this button itself; it is left out.
        /// </summary>
        public void SetButtonGroup(IEnumerable<LeftNavButtonBase<TView>> group)
            => _ButtonGroup = group.Where(q => q != this).ToList();

        /// <summary>
        /// Runs after each change of IsSelected; does nothing unless overridden.
        /// </summary>
        protected virtual void OnIsSelectedChanged()
        {
        }

        #endregion
    }
}
