/*
 * Code-behind for a single method view that adds a bindable Title property.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrador.Common.Modules.Method.Views
{
    /// <summary>
    /// Interaction logic for MethodView.xaml
    /// </summary>
    public partial class MethodView : UserControl
    {
        /// <summary>
        /// Registered as a dependency property so Title can be bound in XAML. It reads Method Title
        /// until a value is set.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(MethodView), new PropertyMetadata("Method Title"));

        public MethodView()
        {
            InitializeComponent();
        }

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
    }
}
