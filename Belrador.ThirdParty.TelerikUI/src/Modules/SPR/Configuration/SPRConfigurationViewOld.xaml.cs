/*
 * Code-behind whose constructor builds the control from its XAML markup.
 */
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Configuration
{
  public partial class SPRConfigurationViewOld : UserControl
  {
    public SPRConfigurationViewOld()
    {
      this.InitializeComponent();
    }
  }
}
