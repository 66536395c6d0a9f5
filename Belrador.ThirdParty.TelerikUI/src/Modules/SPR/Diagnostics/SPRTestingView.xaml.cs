using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Diagnostics
{
  /// <summary>
  /// Interaction logic for SPRTestingView.xaml
  /// </summary>
  public partial class SPRTestingView : UserControl
  {
    /// <summary>
    /// InitializeComponent loads the XAML, so named elements exist only afterwards.
    /// </summary>
    public SPRTestingView()
    {
      this.InitializeComponent();
    }
  }
}
