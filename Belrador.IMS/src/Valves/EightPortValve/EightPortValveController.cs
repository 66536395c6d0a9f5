using Belrador.IMS.Valves.Base;

namespace Belrador.IMS.Valves.EightPortValve
{
    /// <summary>
    /// All logic is in the generic one-way base.
    /// </summary>
    public class EightPortValveController : OneWayValveControllerBase<EightPortValveParametersModel>
    {
        #region Constructors

        public EightPortValveController(EightPortValveParametersModel valveParameters) : base(valveParameters)
        {
        }

        #endregion
    }
}
