namespace Belrador.ThirdParty.TelerikUI.Views
{
  using System.Windows.Controls;

  /// <summary>
  /// Interaction logic for LeftNavBarView.xaml
  /// </summary>
  public partial class LeftNavBarView : UserControl
  {
    /// <summary>
    /// InitializeComponent loads the XAML markup, and named elements stay null until it has run.
    /// </summary>
    public LeftNavBarView()
    {
      this.InitializeComponent();
    }
  }
}
