/*
 * Lists, once per process, which views get a tab item of their own; TabControlViewModel hands this
 * singleton to its base.
 */
using Belrador.Common.Modules.Navigation.TabControl.Map;
using Ralsavel.Infrastructure.Enums;

namespace Ralsavel.Navigation
{
    internal class TabItemViewMap : TabItemViewMapBase<Views>
    {
        public static readonly TabItemViewMap Instance;

        static TabItemViewMap() => Instance = new TabItemViewMap();

        /// <summary>
        /// Diagnostics, Pressurize and Backflush get no tab here; ViewModelMap passes their view
        /// models into the display view model instead.
        /// </summary>
        private TabItemViewMap()
        {
            MapViewToTabItem(Views.Configuration);
            MapViewToTabItem(Views.Display);
            MapViewToTabItem(Views.Method);
            MapViewToTabItem(Views.Override);
            MapViewToTabItem(Views.Sequence);
            MapViewToTabItem(Views.Temperatures);
            MapViewToTabItem(Views.UnicardCalibration);
            MapViewToTabItem(Views.TwoWayRotaryValveCalibration);
        }
    }
}
