using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using Belrador.Common.Modules.Navigation.Maps;
using System;
using System.Windows.Input;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Factory.Parameters
{
    /// <summary>
    /// Creates the entries of one section: every entry it creates has the section's nav button
    /// as its navigation parent, so it is visible while that button is selected.
    /// </summary>
    public class LeftNavNavigationSectionFactory<TView>
    {
        #region Fields

        private readonly Guid _NavigationParentId;

        #endregion

        #region Constructors

        internal LeftNavNavigationSectionFactory(Guid navigationParentId)
        {
            _NavigationParentId = navigationParentId;
        }

        #endregion

        #region Methods

        public LeftNavBarItemParameters<TView> CreateItemContainer(string header)
            => Create(LeftNavItemType.ItemContainer, header);

        public LeftNavBarItemParameters<TView> CreateSingleLineCommand(ICommand command, string header)
            => CreateCommand(LeftNavItemType.SingleLineCommand, command, header, null);

        public LeftNavBarItemParameters<TView> CreateMultiLineCommand(ICommand command, string headerLine1, string headerLine2, object commandParameter = null, bool isEmphasized = false)
        {
            var parameters = CreateCommand(LeftNavItemType.MultiLineCommand, command, headerLine1, commandParameter);
            parameters.HeaderLine2 = headerLine2;
            parameters.IsEmphasized = isEmphasized;
            return parameters;
        }

        public LeftNavBarItemParameters<TView> CreateSubCommand(ICommand command, string header, object commandParameter = null)
            => CreateCommand(LeftNavItemType.SubCommand, command, header, commandParameter);

        public LeftNavBarItemParameters<TView> CreateSubCommandSeparator()
            => Create(LeftNavItemType.Separator, null);

        /// <summary>
        /// Toggles that share groupId act as radio buttons.
        /// </summary>
        public LeftNavBarItemParameters<TView> CreateViewToggleCommand(TView view, string header, ICommand toggleCommand, Guid groupId)
        {
            var parameters = CreateCommand(LeftNavItemType.ViewToggleCommand, toggleCommand, header, null);
            parameters.View = view;
            parameters.GroupId = groupId;
            return parameters;
        }

        /// <summary>
        /// The entry is registered as a navigation of view in NavigationMap. Entries that share
        /// groupId act as radio buttons, and the default one is selected when its section opens
        /// with none of them selected. headerLine2 is shown only when isMultiLine.
        /// </summary>
        public LeftNavBarItemParameters<TView> CreateNavigation(TView view, Guid groupId, string headerLine1, bool isMultiLine = false, string headerLine2 = null, bool isDefaultSelected = false)
        {
            var parameters = Create(LeftNavItemType.Navigation, headerLine1);
            parameters.View = view;
            parameters.GroupId = groupId;
            parameters.HeaderLine2 = isMultiLine ? headerLine2 : null;
            parameters.IsDefaultSelected = isDefaultSelected;

            NavigationMap<TView>.Instance.Add(view, parameters.UniqueId);

            return parameters;
        }

        private LeftNavBarItemParameters<TView> CreateCommand(LeftNavItemType type, ICommand command, string header, object commandParameter)
        {
            var parameters = Create(type, header);
            parameters.Command = command;
            parameters.CommandParameter = commandParameter;
            return parameters;
        }

        private LeftNavBarItemParameters<TView> Create(LeftNavItemType type, string header)
            => new LeftNavBarItemParameters<TView>(type, _NavigationParentId, header);

        #endregion
    }
}
