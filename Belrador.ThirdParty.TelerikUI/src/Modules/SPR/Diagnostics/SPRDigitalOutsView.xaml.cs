using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Diagnostics
{
  /// <summary>
  /// Interaction logic for SPRDigitalOutsView.xaml
  /// </summary>
  public partial class SPRDigitalOutsView : UserControl
  {
    /// <summary>
    /// InitializeComponent builds the visual tree from the XAML markup.
    /// </summary>
    public SPRDigitalOutsView()
    {
      this.InitializeComponent();
    }
  }
}
