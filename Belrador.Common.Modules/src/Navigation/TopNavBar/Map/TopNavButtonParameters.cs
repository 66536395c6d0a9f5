using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using System;

namespace Belrador.Common.Modules.Navigation.TopNavBar.Map
{
    /// <summary>
    /// One registered top nav button; its UniqueId is the navigation parent of its section.
    /// </summary>
    public class TopNavButtonParameters<TView>
    {
        #region Properties

        public Guid UniqueId { get; internal set; }

        public TopNavButtonType ButtonType { get; internal set; }

        public string Header { get; internal set; }

        public string HeaderLine2 { get; internal set; }

        public bool HasView { get; internal set; }

        public TView View { get; internal set; }

        public bool IsDefaultSelected { get; internal set; }

        public bool IsRightAligned { get; internal set; }

        #endregion
    }
}
