/*
 * Wraps the two front-panel LED outputs of a board controller as bool properties, each looked up
 * once by component name in the constructor. Reads and writes use null-conditional calls, so an
 * LED whose lookup returned null reads false and ignores writes.
 */
using Belrador.SL2.Controllers;
using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D
{
    /// <summary>
    /// The front-panel LEDs of Unicard 7, named as their components.
    /// </summary>
    public class E7032DLEDs
    {
        #region Fields

        private readonly IComponentSetValue<bool> _IsSequenceRunning;
        private readonly IComponentSetValue<bool> _IsPressurizingCanister;

        #endregion

        #region Constructors

        public E7032DLEDs(UnicardController unicard)
        {
            // nameof ties each lookup to its property name, so renaming a property changes which
            // board component is requested.
            _IsSequenceRunning = unicard.GetLED(nameof(IsSequenceRunning));
            _IsPressurizingCanister = unicard.GetLED(nameof(IsPressurizingCanister));
        }

        #endregion

        #region Properties

        public bool IsSequenceRunning
        {
            get => _IsSequenceRunning?.Value ?? false;
            set => _IsSequenceRunning?.SetValue(value);
        }

        public bool IsPressurizingCanister
        {
            get => _IsPressurizingCanister?.Value ?? false;
            set => _IsPressurizingCanister?.SetValue(value);
        }

        #endregion
    }
}
