using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Belrador.ThirdParty.TelerikUI.Views
{
  public partial class TabControlView : UserControl
  {
    /// <summary>
    /// InitializeComponent loads the XAML, so named elements exist only afterwards.
    /// </summary>
    public TabControlView()
    {
      this.InitializeComponent();
    }
  }
}
