using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Diagnostics
{
  /// <summary>
  /// Interaction logic for SPRAnalogInputsView.xaml
  /// </summary>
  public partial class SPRAnalogInputsView : UserControl
  {
    /// <summary>
    /// InitializeComponent loads the XAML, so named elements exist only afterwards.
    /// </summary>
    public SPRAnalogInputsView()
    {
      this.InitializeComponent();
    }
  }
}
