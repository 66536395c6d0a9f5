/*
 * Code-behind for a WPF user control whose constructor only loads its markup-defined layout
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Configuration
{
  /// <summary>
  /// Interaction logic for SPRConfigurationView.xaml
  /// </summary>
  public partial class SPRConfigurationView : UserControl
  {
    public SPRConfigurationView()
    {
      this.InitializeComponent();
    }
  }
}
