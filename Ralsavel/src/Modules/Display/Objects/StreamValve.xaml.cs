/*
 * WPF user control for a stream valve. It exposes the selected stream position as text, defaulting
 * to "1.5", and a stream voltage as a double, defaulting to 0, both as dependency properties for
 * its XAML to bind to.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralsavel.Modules.Display.Objects
{
    /// <summary>
    /// Interaction logic for StreamValve.xaml
    /// </summary>
    public partial class StreamValve : UserControl
    {
        #region Construction

        public StreamValve()
        {
            InitializeComponent();
        }

        #endregion Construction

        #region Dependency Properties

        /// <summary>
        /// The position is held as a string, so the XAML shows whatever text is bound, including
        /// values such as "1.5".
        /// </summary>
        public static readonly DependencyProperty StreamSelectPositionProperty = DependencyProperty.Register(
            nameof(StreamSelectPosition),
            typeof(string),
            typeof(StreamValve),
            new PropertyMetadata("1.5"));

        public string StreamSelectPosition
        {
            get => (string)GetValue(StreamSelectPositionProperty);
            set => this.SetValue(StreamSelectPositionProperty, value);
        }

        public static readonly DependencyProperty StreamVoltageProperty = DependencyProperty.Register(nameof(StreamVoltage), typeof(double), typeof(StreamValve), new PropertyMetadata(0d));

        public double StreamVoltage
        {
            get => (double)GetValue(StreamVoltageProperty);
            set => SetValue(StreamVoltageProperty, value);
        }

        #endregion Dependency Properties
    }
}
