/*
 * Sealed one-way controller for sixteen-port parameters; all behaviour comes from
 * OneWayValveControllerBase, to which the constructor forwards them.
 */
using Belrador.IMS.Valves.Base;

namespace Belrador.IMS.Valves.SixteenPortValve
{
    public sealed class SixteenPortValveController : OneWayValveControllerBase<SixteenPortValveParametersModel>
    {
        #region Constructors

        public SixteenPortValveController(SixteenPortValveParametersModel valveParameters) : base(valveParameters)
        {
        }

        #endregion
    }
}
