using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Diagnostics
{
  /// <summary>
  /// Interaction logic for SPRDigitalInputsView.xaml
  /// </summary>
  public partial class SPRDigitalInputsView : UserControl
  {
    /// <summary>
    /// Named elements from the XAML stay null until InitializeComponent runs.
    /// </summary>
    public SPRDigitalInputsView()
    {
      this.InitializeComponent();
    }
  }
}
