namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Diagnostics
{
  using System.Windows.Controls;

  /// <summary>
  /// Interaction logic for SPROutputsView.xaml
  /// </summary>
  public partial class SPROutputsView : UserControl
  {
    /// <summary>
    /// Named elements from the XAML stay null until InitializeComponent runs.
    /// </summary>
    public SPROutputsView() 
    {
      this.InitializeComponent();
    }
  }
}
