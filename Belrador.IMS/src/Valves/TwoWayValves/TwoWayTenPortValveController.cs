/*
 * Ten-port two-way valve controller that forwards TwoWayValveParametersModel to
 * TwoWayValveControllerBase and declares IValveControllerBase, with no behaviour of its own.
 */
using Belrador.IMS.Valves.Base;

namespace Belrador.IMS.Valves.TwoWayValves
{
    public class TwoWayTenPortValveController : TwoWayValveControllerBase, IValveControllerBase
    {
        #region Constructors

        public TwoWayTenPortValveController(TwoWayValveParametersModel valveParametersModel)
            : base(valveParametersModel)
        {
        }

        #endregion
    }
}
