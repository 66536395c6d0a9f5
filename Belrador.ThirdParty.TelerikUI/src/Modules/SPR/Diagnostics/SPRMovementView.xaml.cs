using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Diagnostics
{
  /// <summary>
  /// Interaction logic for SPRMovementView.xaml
  /// </summary>
  public partial class SPRMovementView : UserControl
  {
    /// <summary>
    /// InitializeComponent loads the XAML markup before anything else runs here.
    /// </summary>
    public SPRMovementView()
    {
      this.InitializeComponent();
    }
  }
}
