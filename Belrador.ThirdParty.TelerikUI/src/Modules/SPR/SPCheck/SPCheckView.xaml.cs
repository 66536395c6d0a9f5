/*
 * Constructor-only code-behind that loads the control's XAML markup.
 */
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.SPCheck
{
  public partial class SPCheckView : UserControl
  {
    public SPCheckView()
    {
      this.InitializeComponent();
    }
  }
}
