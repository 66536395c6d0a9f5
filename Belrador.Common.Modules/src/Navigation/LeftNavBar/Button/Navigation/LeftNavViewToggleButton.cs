using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Prism.Events;
using System;
using System.Windows.Input;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Button.Navigation
{
    /// <summary>
    /// A left nav button that shows or hides a view inside the current one: each change of
    /// IsSelected executes the toggle command with the new IsSelected.
    /// </summary>
    public class LeftNavViewToggleButton<TView> : LeftNavButtonBase<TView>
    {
        #region Constructors

        public LeftNavViewToggleButton(IEventAggregator eventAggregator, ILeftNavBarItemParameters parameters, TView view, Guid groupId, ICommand toggleCommand)
            : base(eventAggregator, parameters, view, groupId)
        {
            ToggleCommand = toggleCommand;
        }

        #endregion

        #region Properties

        public ICommand ToggleCommand { get; }

        #endregion

        #region Methods

        protected override void OnIsSelectedChanged()
        {
            if (ToggleCommand != null && ToggleCommand.CanExecute(IsSelected))
                ToggleCommand.Execute(IsSelected);
        }

        #endregion
    }
}
