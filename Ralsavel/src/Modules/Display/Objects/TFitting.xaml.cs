/*
 * WPF user control for a T fitting. It exposes a whole-number rotation angle as a dependency
 * property, defaulting to 0, for its XAML to use.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralsavel.Modules.Display.Objects
{
    /// <summary>
    /// Interaction logic for TFitting.xaml
    /// </summary>
    public partial class TFitting : UserControl
    {
        #region Construction

        public TFitting()
        {
            InitializeComponent();
        }

        #endregion Construction

        #region Dependency Properties

        public static readonly DependencyProperty RotateAngleProperty = DependencyProperty.Register(
            nameof(RotateAngle),
            typeof(int),
            typeof(TFitting),
            new PropertyMetadata(0));

        /// <summary>
        /// The value is an int, so fractional angles cannot be stored here.
        /// </summary>
        public int RotateAngle
        {
            get => (int)GetValue(RotateAngleProperty);
            set => this.SetValue(RotateAngleProperty, value);
        }

        #endregion Dependency Properties
    }
}
