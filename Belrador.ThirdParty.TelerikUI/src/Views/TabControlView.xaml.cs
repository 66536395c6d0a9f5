/*
 * Constructor-only code-behind that loads the control's XAML markup.
 */
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Views
{
  public partial class TabControlView : UserControl
  {
    public TabControlView()
    {
      this.InitializeComponent();
    }
  }
}
