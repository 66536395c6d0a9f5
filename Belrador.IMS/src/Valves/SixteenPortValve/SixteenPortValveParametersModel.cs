/*
 * Parameter model for a sixteen-port valve. It adds nothing to ValveParametersModelBase, and its
 * type alone makes ValveControllerFactory choose SixteenPortValveController.
 */
using Belrador.IMS.Controllers;
using Belrador.IMS.Valves.ValveParametersBase;

namespace Belrador.IMS.Valves.SixteenPortValve
{
    public class SixteenPortValveParametersModel : ValveParametersModelBase
    {
        #region Constructors

        public SixteenPortValveParametersModel(
            string name, IMSController controller, string logDirectory)
            : base(name, controller, logDirectory)
        {

        }

        #endregion
    }
}
