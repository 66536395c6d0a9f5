using Belrador.IMS.Controllers;
using Belrador.IMS.Valves.ValveParametersBase;

namespace Belrador.IMS.Valves.EightPortValve
{
    /// <summary>
    /// Adds nothing to the base settings; the type alone selects the eight-port controller.
    /// </summary>
    public class EightPortValveParametersModel : ValveParametersModelBase
    {
        #region Constructors

        public EightPortValveParametersModel(
            string name, IMSController controller, string logDirectory)
            : base(name, controller, logDirectory)
        {

        }

        #endregion
    }
}
