using System.Windows.Media;

namespace Belrador.Common.Controls.Leds
{
    /// <summary>
    /// Green lamp: bright green when on, dark green when off.
    /// </summary>
    public class GreenVectorLed : VectorLedBase
    {
        protected override Brush LitBrush => Brushes.Lime;

        protected override Brush UnlitBrush => Brushes.DarkGreen;
    }
}
