using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// An analog output (0-255). While virtual components are enabled it can also act as an
    /// on/off "virtual valve": true sends 255, false 0.
    /// </summary>
    public class AnalogOut : BoardComponent<byte, AnalogOutEvent, AnalogOutEventArgs>, IComponentSetValue<bool>
    {
        public AnalogOut(IEventAggregator eventAggregator, byte boardNumber, ComponentDefinition definition)
            : base(eventAggregator, boardNumber, definition)
        {
        }

        /// <summary>
        /// Set by Unicard.SetIsVirtualComponentsEnabled; while false the on/off face changes nothing.
        /// </summary>
        internal bool IsVirtualComponentEnabled { get; set; }

        bool IComponentValue<bool>.Value => Value != 0;

        bool IComponentSetValue<bool>.SetValue(bool value)
        {
            if (!IsVirtualComponentEnabled)
                return false;
            return SetValue(value ? byte.MaxValue : byte.MinValue);
        }
    }
}
