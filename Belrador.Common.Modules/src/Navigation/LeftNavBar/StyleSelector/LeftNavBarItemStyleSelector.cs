/*
 * Picks the WPF style for a left nav bar item from the item's LeftNavItemType, returning one of
 * ten style properties that are assigned from outside, usually in markup. Any exception raised
 * while choosing, including one for an item that is not an ILeftNavBarItem, is written to the
 * debug output, and the choice then falls back to the base StyleSelector.
 */
using Belrador.Common.Modules.Navigation.LeftNavBar.Enums;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using System;
using System.Diagnostics;
using System.Windows;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.StyleSelector
{
    public class LeftNavBarItemStyleSelector : System.Windows.Controls.StyleSelector
    {
        #region Properties

        /// <summary>
        /// Each style stays null until it is assigned, so an item type whose property was never set
        /// gets a null style back.
        /// </summary>
        public Style SingleLineCommand { get; set; }
        public Style MultiLineCommand { get; set; }
        public Style ItemContainer { get; set; }
        public Style SubCommand { get; set; }
        public Style TouchSubCommand { get; set; }
        public Style Navigation { get; set; }
        public Style ViewToggle { get; set; }
        public Style ViewToggleCommand { get; set; }
        public Style Separator { get; set; }
        public Style Spacer { get; set; }

        #endregion

        #region Overrides Functions

        public override Style SelectStyle(object item, DependencyObject container)
        {
            try
            {
                // Any other item, including null, throws here only to reach the catch below and
                // end with the base selector's result.
                if (!(item is ILeftNavBarItem leftNavBarItem)) throw new ArgumentNullException("Item must be of type ILeftNavBarItem");

                switch (leftNavBarItem.LeftNavItemType)
                {
                    case LeftNavItemType.SingleLineCommand:
                        return SingleLineCommand;
                    case LeftNavItemType.MultiLineCommand:
                        return MultiLineCommand;
                    case LeftNavItemType.ItemContainer:
                        return ItemContainer;
                    case LeftNavItemType.SubCommand:
                        return SubCommand;
                    case LeftNavItemType.TouchSubCommand:
                        return TouchSubCommand;
                    case LeftNavItemType.Navigation:
                        return Navigation;
                    case LeftNavItemType.ViewToggle:
                        return ViewToggle;
                    case LeftNavItemType.ViewToggleCommand:
                        return ViewToggleCommand;
                    case LeftNavItemType.Separator:
                        return Separator;
                    case LeftNavItemType.Spacer:
                        return Spacer;
                    // Enum values not listed above, such as one cast from an unlisted integer, get
                    // the single-line command style.
                    default:
                        return SingleLineCommand;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged and never rethrown, so a bad item gives no visible
                // failure; the debug output is the only trace.
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            return base.SelectStyle(item, container);
        }
        #endregion
    }
}
