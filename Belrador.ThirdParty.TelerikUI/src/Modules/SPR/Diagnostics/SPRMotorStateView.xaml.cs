/*
 * Code-behind for a WPF user control whose constructor does nothing beyond loading its
 * XAML-defined content through InitializeComponent.
 */
namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Diagnostics
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SPRMotorStateView.xaml
    /// </summary>
    public partial class SPRMotorStateView : UserControl
    {
        public SPRMotorStateView()
        {
            InitializeComponent();
        }
    }
}
