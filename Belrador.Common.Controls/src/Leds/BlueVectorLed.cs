using System.Windows.Media;

namespace Belrador.Common.Controls.Leds
{
    /// <summary>
    /// Blue lamp: bright blue when on, navy when off.
    /// </summary>
    public class BlueVectorLed : VectorLedBase
    {
        protected override Brush LitBrush => Brushes.DeepSkyBlue;

        protected override Brush UnlitBrush => Brushes.Navy;
    }
}
