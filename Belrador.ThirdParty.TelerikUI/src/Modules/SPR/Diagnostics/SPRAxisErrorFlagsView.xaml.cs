/*
 * Code-behind for a user control that adds a bindable Title string to its XAML-defined layout.
 */
namespace Belrador.ThirdParty.TelerikUI.Modules.SPR.Diagnostics
{
  using System.Windows;
  using System.Windows.Controls;

  /// <summary>
  /// Interaction logic for SPRAxisErrorFlagsView.xaml
  /// </summary>
  public partial class SPRAxisErrorFlagsView : UserControl
  {
    /// <summary>
    /// Title falls back to "Axis Errors" whenever no value has been set, bound or applied by a
    /// style.
    /// </summary>
    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(SPRAxisErrorFlagsView), new PropertyMetadata("Axis Errors"));
    public string Title
    {
      get { return (string)GetValue(TitleProperty); }
      set { SetValue(TitleProperty, value); }
    }

    public SPRAxisErrorFlagsView()
    {
      this.InitializeComponent();
    }
  }
}
