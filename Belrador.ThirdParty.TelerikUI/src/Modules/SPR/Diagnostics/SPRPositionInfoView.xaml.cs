using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Diagnostics
{
  /// <summary>
  /// Interaction logic for SPRPositionInfoView.xaml
  /// </summary>
  public partial class SPRPositionInfoView : UserControl
  {
    /// <summary>
    /// InitializeComponent builds the visual tree from the XAML markup.
    /// </summary>
    public SPRPositionInfoView()
    {
      this.InitializeComponent();
    }
  }
}
