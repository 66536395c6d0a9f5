namespace Belrador.ThirdParty.TelerikUI.Views
{
  using System.Windows;
  using System.Windows.Controls;
  using Belrador.Common.Modules.Navigation;
  using Belrador.SL2.Interfaces;
  using Telerik.Windows.Controls;
  using System.Windows.Media.Animation;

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
