using System.Windows.Controls;
using System.Windows.Input;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Configuration
{
    public partial class SPRModuleConfigurationView : UserControl
    {
        public SPRModuleConfigurationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Commits any pending cell edit when the pointer leaves, so the typed value reaches the
        /// bound data without pressing Enter.
        /// </summary>
        private void RadGridViewFixedPositions_MouseLeave(object sender, MouseEventArgs e)
        {
            RadGridViewFixedPositions.CommitEdit();
        }

        /// <summary>
        /// Commits any pending cell edit of the modules grid when the pointer leaves it.
        /// </summary>
        private void RadGridViewModules_MouseLeave(object sender, MouseEventArgs e)
        {
            RadGridViewModules.CommitEdit();
        }
    }
}
