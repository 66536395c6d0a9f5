namespace Belrador.ThirdParty.TelerikUI.Views
{
  using System.Windows.Controls;

  /// <summary>
  /// Interaction logic for TopNavBarView.xaml
  /// </summary>
  public partial class TopNavBarView : UserControl
  {
    /// <summary>
    /// Named elements from the XAML stay null until InitializeComponent runs.
    /// </summary>
    public TopNavBarView()
    {
      this.InitializeComponent();
    }
  }
}
