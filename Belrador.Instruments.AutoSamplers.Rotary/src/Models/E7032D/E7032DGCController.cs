using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.SL2.Controllers;
using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D
{
    /// <summary>
    /// The GC link of Unicard 7: the start line (GCOut1) and the two ready inputs. The ready
    /// polarity is set on the board from the configured GC type, so Value is already "ready".
    /// </summary>
    public class E7032DGCController : I7032DGCInputs
    {
        #region Fields

        private readonly IComponentSetValue<bool> _StartLine;
        private readonly IComponentValue<bool> _IsGCReadyA;
        private readonly IComponentValue<bool> _IsGCReadyB;

        #endregion

        #region Constructors

        public E7032DGCController(UnicardController unicard)
        {
            _StartLine = unicard.GetGCOut("GCOut1");
            _IsGCReadyA = unicard.GetGCIn(nameof(IsGCReadyA));
            _IsGCReadyB = unicard.GetGCIn(nameof(IsGCReadyB));
        }

        #endregion

        #region Properties

        public bool IsGCReadyA => _IsGCReadyA?.Value ?? false;

        public bool IsGCReadyB => _IsGCReadyB?.Value ?? false;

        #endregion

        #region Methods

        /// <summary>
        /// Closes the start line; called on every tick while injecting, so repeating it changes
        /// nothing.
        /// </summary>
        public void StartGC() => _StartLine?.SetValue(true);

        public void StopGC() => _StartLine?.SetValue(false);

        #endregion
    }
}
