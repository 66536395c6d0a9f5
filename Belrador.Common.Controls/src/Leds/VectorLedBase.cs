/*
 * Draws a round indicator lamp whose fill comes from one of two brushes supplied by a subclass:
 * the lit brush while IsOn is true, the unlit brush otherwise. Changing IsOn causes a redraw
 * because the property is registered with AffectsRender. Measuring asks for at most 16 x 16,
 * limited by the available space. Arranging accepts whatever size it is given, and rendering fits
 * a black-outlined ellipse into that size.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Belrador.Common.Controls.Leds
{
    /// <summary>
    /// An indicator drawn as a round lamp: filled with the lit brush while IsOn is true, with the
    /// dim brush otherwise. Without an explicit size it is 16 x 16.
    /// </summary>
    public abstract class VectorLedBase : Control
    {
        #region Fields

        private const double _DefaultSize = 16.0;

        /// <summary>
        /// Defaults to false, so a new lamp shows its unlit brush.
        /// </summary>
        public static readonly DependencyProperty IsOnProperty =
            DependencyProperty.Register(nameof(IsOn), typeof(bool), typeof(VectorLedBase),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        #endregion Fields

        #region Properties

        public bool IsOn
        {
            get => (bool)GetValue(IsOnProperty);
            set => SetValue(IsOnProperty, value);
        }

        protected abstract Brush LitBrush { get; }

        protected abstract Brush UnlitBrush { get; }

        #endregion Properties

        #region Methods

        protected override Size MeasureOverride(Size constraint)
        {
            // Requests 16 x 16 unless the space is smaller: an infinite constraint gives 16 x 16,
            // while a constraint 10 wide gives 10 x 16.
            return new Size(System.Math.Min(_DefaultSize, constraint.Width), System.Math.Min(_DefaultSize, constraint.Height));
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // Takes the whole arranged size, so a lamp stretched by its parent is drawn larger
            // than 16 x 16.
            return arrangeBounds;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Insets the radius by half the 1.0 pen width so the stroke, which is centred on the
            // ellipse edge, stays inside the bounds. For a width of 16 the radius is 7.5, and the
            // stroke reaches out to 8. Max keeps the radius at 0 for sizes below 1.
            var radiusX = System.Math.Max(0.0, ActualWidth / 2 - 0.5);
            var radiusY = System.Math.Max(0.0, ActualHeight / 2 - 0.5);

            drawingContext.DrawEllipse(IsOn ? LitBrush : UnlitBrush,
                                       new Pen(Brushes.Black, 1.0),
                                       new Point(ActualWidth / 2, ActualHeight / 2),
                                       radiusX,
                                       radiusY);
        }

        #endregion Methods
    }
}
