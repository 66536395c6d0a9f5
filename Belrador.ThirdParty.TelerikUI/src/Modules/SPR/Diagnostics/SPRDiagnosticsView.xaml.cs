/*
 * Code-behind whose constructor builds the control from its XAML markup.
 */
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Diagnostics
{
  public partial class SPRDiagnosticsView : UserControl
  {
    public SPRDiagnosticsView()
    {
      this.InitializeComponent();
    }
  }
}
