using System.Windows;
using System.Windows.Controls;

namespace Ralsavel.Modules.Display
{
    /// <summary>
    /// View containing secondary information about the status of the instrument
    /// </summary>
    public partial class SafetyMessageView : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Bindable text, defaulting to an empty string so nothing shows until a message is set.
        /// </summary>
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register
        (
            nameof(Message),
            typeof(string),
            typeof(SafetyMessageView),
            new PropertyMetadata(string.Empty)
        );

        /// <summary>
        /// Defaults to false, so the message stays hidden unless a binding turns it on.
        /// </summary>
        public static readonly DependencyProperty ShowMessageProperty = DependencyProperty.Register
        (
            nameof(ShowMessage),
            typeof(bool),
            typeof(SafetyMessageView),
            new PropertyMetadata(false)
        );

        #endregion Dependency Properties

        #region Constructors

        /// <summary>
        /// Default constructor for SafetyMessageView
        /// </summary>
        public SafetyMessageView()
        {
            // Only loads the XAML layout; both dependency properties are meant to be set by
            // bindings.
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets/sets the status message for this view
        /// </summary>
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        /// <summary>
        /// Gets/sets a bool representing if the message should be displayed
        /// </summary>
        public bool ShowMessage
        {
            get { return (bool)GetValue(ShowMessageProperty); }
            set { SetValue(ShowMessageProperty, value); }
        }
        #endregion Properties
    }
}
