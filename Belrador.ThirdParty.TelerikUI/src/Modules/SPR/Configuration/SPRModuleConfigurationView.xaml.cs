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
        /// Wired in XAML to RadGridViewModules, which is the grid this handler commits.
        /// </summary>
        private void RadGridViewSequence_MouseLeave(object sender, MouseEventArgs e)
        {
            RadGridViewModules.CommitEdit();
        }
    }
}
