using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Configuration
{
  /// <summary>
  /// Interaction logic for AxisDimensionsView.xaml
  /// </summary>
  public partial class AxisDimensionsView : UserControl
  {
    /// <summary>
    /// InitializeComponent loads the XAML markup before anything else runs here.
    /// </summary>
    public AxisDimensionsView()
    {
      this.InitializeComponent();
    }
  }
}
