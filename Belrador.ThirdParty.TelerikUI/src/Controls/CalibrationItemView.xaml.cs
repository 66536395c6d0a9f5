/*
 * A user control that registers four dependency properties: a display name, a minimum width for a
 * name column and two on/off switches. Markup, styles or bindings can set them, and the
 * code-behind only stores them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belrador.ThirdParty.TelerikUI.Controls
{
    public partial class CalibrationItemView : UserControl
    {
        /// <summary>
        /// Until a caller sets a value, this holds the literal text "Custom Name".
        /// </summary>
        public static readonly DependencyProperty CustomNameProperty =
            DependencyProperty.Register(
                nameof(CustomName),
                typeof(string),
                typeof(CalibrationItemView),
                new PropertyMetadata("Custom Name"));

        /// <summary>
        /// Defaults to 100.0. It is registered separately from the property of the same name on
        /// CalibrationItemsView, so setting one leaves the other unchanged.
        /// </summary>
        public static readonly DependencyProperty NameColumnMinWidthProperty =
            DependencyProperty.Register(
                nameof(NameColumnMinWidth),
                typeof(double),
                typeof(CalibrationItemView),
                new PropertyMetadata(100.0));

        /// <summary>
        /// Starts false.
        /// </summary>
        public static readonly DependencyProperty UseCustomNameProperty =
            DependencyProperty.Register(
                nameof(UseCustomName),
                typeof(bool),
                typeof(CalibrationItemView),
                new PropertyMetadata(false));

        public static readonly DependencyProperty UseAdjustedValueProperty =
            DependencyProperty.Register(
                nameof(UseAdjustedValue),
                typeof(bool),
                typeof(CalibrationItemView),
                new PropertyMetadata(false));

        /// <summary>
        /// InitializeComponent loads the markup half of this partial class, so named elements exist
        /// only after it runs.
        /// </summary>
        public CalibrationItemView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bindings and styles call SetValue directly and skip these accessors, so logic added here
        /// would not run for them.
        /// </summary>
        public string CustomName
        {
            get => (string)GetValue(CustomNameProperty);
            set => SetValue(CustomNameProperty, value);
        }

        public double NameColumnMinWidth
        {
            get => (double)GetValue(NameColumnMinWidthProperty);
            set => SetValue(NameColumnMinWidthProperty, value);
        }

        public bool UseAdjustedValue
        {
            get => (bool)GetValue(UseAdjustedValueProperty);
            set => SetValue(UseAdjustedValueProperty, value);
        }

        public bool UseCustomName
        {
            get => (bool)GetValue(UseCustomNameProperty);
            set => SetValue(UseCustomNameProperty, value);
        }
    }
}
