/*
 * WPF user control for a focusing module. It exposes a display name and a status text as
 * dependency properties, with defaults "Focusing Module" and "0 C", for its XAML to bind to.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralsavel.Modules.Display.Objects
{
    /// <summary>
    /// Interaction logic for Focuser.xaml
    /// </summary>
    public partial class Focuser : UserControl
    {
        #region Construction

        public Focuser()
        {
            InitializeComponent();
        }

        #endregion Construction

        #region Dependency Properties

        public static readonly DependencyProperty CustomNameProperty = DependencyProperty.Register(
            nameof(CustomName),
            typeof(string),
            typeof(Focuser),
            new PropertyMetadata("Focusing Module"));

        /// <summary>
        /// The wrapper only forwards to the dependency property; bindings write to the property
        /// directly and skip it.
        /// </summary>
        public string CustomName
        {
            get => (string)GetValue(CustomNameProperty);
            set => SetValue(CustomNameProperty, value);
        }

        public static readonly DependencyProperty StatusProperty = DependencyProperty.Register(
            nameof(Status),
            typeof(string),
            typeof(Focuser),
            new PropertyMetadata("0 C"));

        public string Status
        {
            get => (string)GetValue(StatusProperty);
            set => SetValue(StatusProperty, value);
        }

        #endregion Dependency Properties
    }
}
