/*
 * A user control whose code-behind only loads its markup and registers one dependency property, a
 * name-column minimum width that defaults to 100.0.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Controls
{
    public partial class CalibrationItemsView : UserControl
    {
        public static readonly DependencyProperty NameColumnMinWidthProperty =
            DependencyProperty.Register(
                nameof(NameColumnMinWidth),
                typeof(double),
                typeof(CalibrationItemsView),
                new PropertyMetadata(100.0));

        public CalibrationItemsView()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Values set through bindings skip this wrapper.
        /// </summary>
        public double NameColumnMinWidth
        {
            get => (double)GetValue(NameColumnMinWidthProperty);
            set => SetValue(NameColumnMinWidthProperty, value);
        }


    }
}
