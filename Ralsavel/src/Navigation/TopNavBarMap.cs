/*
 * Defines the top navigation bar's four buttons as a singleton, which TopNavBarViewModel hands to
 * its base class. Sequence and Display are tied to views; the other two are registered by button
 * type alone.
 */
using Belrador.Common.Modules.Navigation.TopNavBar.Map;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;

namespace Ralsavel.Navigation
{
    internal sealed class TopNavBarMap : TopNavBarMapBase<Infrastructure.Enums.Views>
    {
        public static TopNavBarMap Instance { get; }

        static TopNavBarMap() => Instance = new TopNavBarMap();

        private TopNavBarMap()
        {
            RegisterButtonToView(TopNavButtonType.Sequence, Infrastructure.Enums.Views.Sequence, "SEQUENCE", null, true, false);
            RegisterButtonToView(TopNavButtonType.Display, Infrastructure.Enums.Views.Display, "VIEW");
            // Method and Settings are registered with no target view.
            RegisterButton(TopNavButtonType.Method, "METHOD");
            RegisterButton(TopNavButtonType.Settings, "SETTINGS", null, false, true);
        }
    }
}
