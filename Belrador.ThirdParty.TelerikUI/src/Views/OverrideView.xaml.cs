/*
 * Code-behind exposing two bindable width values, which default to 500 and 100, alongside the
 * XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Views
{
  public partial class OverrideView : UserControl
  {
    /// <summary>
    /// The default is written as a double because a PropertyMetadata default must match the
    /// registered type exactly; an int literal would fail at registration.
    /// </summary>
    public static readonly DependencyProperty ColumnWidthProperty = DependencyProperty.Register("ColumnWidth", typeof(double), typeof(OverrideView), new PropertyMetadata(500.0));
    public double ColumnWidth
    {
      get { return (double)GetValue(ColumnWidthProperty); }
      set { SetValue(ColumnWidthProperty, value); }
    }

    /// <summary>
    /// The same rule applies here: 100.0, not 100.
    /// </summary>
    public static readonly DependencyProperty DisplayNameWidthProperty = DependencyProperty.Register("DisplayNameWidth", typeof(double), typeof(OverrideView), new PropertyMetadata(100.0));
    public double DisplayNameWidth
    {
      get { return (double)GetValue(DisplayNameWidthProperty); }
      set { SetValue(DisplayNameWidthProperty, value); }
    }

    public OverrideView()
    {
      InitializeComponent();
    }
  }
}
