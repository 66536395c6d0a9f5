/*
 * Six-port two-way valve controller that forwards TwoWayValveParametersModel to
 * TwoWayValveControllerBase and declares IValveControllerBase, with no behaviour of its own.
 */
using Belrador.IMS.Valves.Base;

namespace Belrador.IMS.Valves.TwoWayValves
{
    public class TwoWaySixPortValveController : TwoWayValveControllerBase, IValveControllerBase
    {
        #region Constructors

        public TwoWaySixPortValveController(TwoWayValveParametersModel valveParametersModel)
            : base(valveParametersModel)
        {
        }

        #endregion
    }
}
