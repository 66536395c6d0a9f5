/*
 * Parameter model shared by the two-way valve controllers. It adds backlash, target and per-side
 * flow, off and stall voltages to the common settings. ValveParametersFactory never builds this
 * model, so whoever creates one must set these values.
 */
using Belrador.IMS.Controllers;
using Belrador.IMS.Valves.ValveParametersBase;

namespace Belrador.IMS.Valves.TwoWayValves
{
    public class TwoWayValveParametersModel : ValveParametersModelBase
    {
        #region Constructors

        public TwoWayValveParametersModel(
            string name, IMSController controller, string logDirectory)
            : base(name, controller, logDirectory)
        {

        }

        #endregion

        #region Properties

        /// <summary>
        /// Every property here is a plain auto-property with no range or consistency check. Unset
        /// values stay at zero or null.
        /// </summary>
        public int BackLashOffset { get; set; }

        public double LowerFlowVoltage { get; set; }

        public double LowerOffVoltage { get; set; }

        public double LowerStallVoltage { get; set; }

        public string LowerVoltageName { get; set; }

        public double TargetLower { get; set; }

        public double TargetOff { get; set; }

        public double TargetUpper { get; set; }

        public double UpperFlowVoltage { get; set; }

        public double UpperOffVoltage { get; set; }

        public double UpperStallVoltage { get; set; }

        public string UpperVoltageName { get; set; }

        #endregion
    }
}
