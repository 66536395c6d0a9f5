using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Belrador.ThirdParty.TelerikUI.Views
{
  public partial class TestView : UserControl
  {
    /// <summary>
    /// InitializeComponent builds the visual tree from the XAML markup.
    /// </summary>
    public TestView()
    {
      InitializeComponent();
    }
  }
}
