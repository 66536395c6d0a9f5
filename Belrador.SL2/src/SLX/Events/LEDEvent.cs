using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when an LED output changes.
    /// </summary>
    public class LEDEvent : PubSubEvent<LEDEventArgs>
    {
    }

    public class LEDEventArgs : ComponentEventArgs<bool>
    {
        public LEDEventArgs()
        {
        }
    }
}
