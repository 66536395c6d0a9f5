/*
 * Holds the description of one left nav entry and builds the entry from it. A section factory
 * fills in the internal properties for the entry's kind, and containers collect child descriptions
 * through AddChildren. CreateLeftNavBarItem then builds a new entry, plus a new entry for each
 * child of a container, and passes itself as the parameters that LeftNavBarItemBase copies its id,
 * kind, index, header and parent ids from.
 */
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Navigation;
using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.Common.Modules.Navigation.Utils;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Factory.Parameters
{
    /// <summary>
    /// Describes one left nav entry of any kind; LeftNavNavigationSectionFactory fills in what the
    /// kind uses, and CreateLeftNavBarItem builds the matching entry.
    /// </summary>
    public class LeftNavBarItemParameters<TView> : ILeftNavBarItemParameters, ILeftNavBarItemFactory
    {
        #region Fields

        /// <summary>
        /// Child descriptions in the order they were added; their count gives the next child's
        /// Index.
        /// </summary>
        private readonly List<ILeftNavBarItemParameters> _Children = new List<ILeftNavBarItemParameters>();

        #endregion

        #region Constructors

        internal LeftNavBarItemParameters(LeftNavItemType leftNavItemType, Guid navigationParentId, string headerLine1)
        {
            // The created entry takes this id as its UniqueId, and for Navigation entries the same
            // id is stored in NavigationMap.
            UniqueId = GlobalGuidPool.Instance.GetNextUniqueGuid();
            LeftNavItemType = leftNavItemType;
            // This constructor always sets exactly one parent, wrapped in a list to match the
            // interface.
            NavigationParentIds = new List<Guid> { navigationParentId };
            HeaderLine1 = headerLine1;
        }

        #endregion

        #region Properties

        public Guid UniqueId { get; }

        public LeftNavItemType LeftNavItemType { get; }

        /// <summary>
        /// The position among its siblings, set when the entry is added to a map or container.
        /// </summary>
        public int Index { get; internal set; }

        public string HeaderLine1 { get; }

        public IEnumerable<Guid> NavigationParentIds { get; }

        /// <summary>
        /// LeftNavNavigationSectionFactory sets these internal properties after construction; a
        /// kind that does not use a value leaves it at its default.
        /// </summary>
        internal string HeaderLine2 { get; set; }

        internal ICommand Command { get; set; }

        internal object CommandParameter { get; set; }

        internal bool IsEmphasized { get; set; }

        internal TView View { get; set; }

        internal Guid GroupId { get; set; }

        internal bool IsDefaultSelected { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Adds children to a container, indexed after the ones added before. Every child must
        /// also be an ILeftNavBarItemFactory.
        /// </summary>
        public void AddChildren(IEnumerable<ILeftNavBarItemParameters> children)
        {
            // Only containers take children; any other kind throws before any child is added.
            if (LeftNavItemType != LeftNavItemType.ItemContainer) throw new InvalidOperationException($"{HeaderLine1} is not an item container");

            foreach (var child in children)
            {
                // Only descriptions of this same class get an Index, and other children keep
                // theirs. Example: two children added, then one more in a later call, get Index 0,
                // 1 and 2.
                if (child is LeftNavBarItemParameters<TView> parameters) parameters.Index = _Children.Count;
                _Children.Add(child);
            }
        }

        public LeftNavBarItemBase CreateLeftNavBarItem(IEventAggregator eventAggregator)
        {
            switch (LeftNavItemType)
            {
                case LeftNavItemType.ItemContainer:
                    // The cast throws if a child is not an ILeftNavBarItemFactory; the container
                    // sorts the built children by Index.
                    var children = _Children.Select(q => ((ILeftNavBarItemFactory)q).CreateLeftNavBarItem(eventAggregator));
                    return new LeftNavBarItemContainer(eventAggregator, this, children);
                case LeftNavItemType.Navigation:
                    return new LeftNavNavigationButton<TView>(eventAggregator, this, View, GroupId, HeaderLine2, IsDefaultSelected);
                case LeftNavItemType.ViewToggleCommand:
                    return new LeftNavViewToggleButton<TView>(eventAggregator, this, View, GroupId, Command);
                case LeftNavItemType.Separator:
                    return new LeftNavSeparator(eventAggregator, this);
                default:
                    // Every other kind, such as SingleLineCommand, MultiLineCommand and
                    // SubCommand, becomes a command button.
                    return new LeftNavCommandButton(eventAggregator, this, Command, CommandParameter, HeaderLine2, IsEmphasized);
            }
        }

        #endregion
    }
}
