/*
 * Code-behind for a WPF user control that exposes ProgressValue as a dependency property, so it
 * can be set or bound on the control.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrador.Common.Indicators
{
  public partial class BelradorRadProgressBar : UserControl
  {

    /// <summary>
    /// It is registered without metadata, so ProgressValue reads 0.0 until something sets or binds
    /// it.
    /// </summary>
    public static DependencyProperty ProgressValueProperty =   
      DependencyProperty.Register("ProgressValue", typeof(double), typeof(BelradorRadProgressBar));

    public double ProgressValue
    {
      set { SetValue(ProgressValueProperty, value); }
      get { return (double)GetValue(ProgressValueProperty); }
    }

    public BelradorRadProgressBar()
    {
      InitializeComponent();
    }
  }
}
