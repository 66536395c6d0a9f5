/*
 * Turns a parameter model into the matching one-way valve controller, choosing the class from the
 * model's runtime type.
 */
using Belrador.IMS.Controllers;
using Belrador.IMS.Valves.Base;
using Belrador.IMS.Valves.EightPortValve;
using Belrador.IMS.Valves.SixteenPortValve;
using Belrador.IMS.Valves.ValveParametersBase;

namespace Belrador.IMS.Valves
{
    public static class ValveControllerFactory
    {
        #region Methods

        /// <summary>
        /// Eight-port and sixteen-port models get their own controllers. Null, two-way models and
        /// any other subtype give null.
        /// </summary>
        public static OneWayValveControllerBase CreateOneWayValveController(ValveParametersModelBase parameters)
        {
            if (parameters is EightPortValveParametersModel)
                return new EightPortValveController(parameters as EightPortValveParametersModel);

            if (parameters is SixteenPortValveParametersModel)
                return new SixteenPortValveController(parameters as SixteenPortValveParametersModel);

            return null;
        }

        /// <summary>
        /// Builds default parameters for the given type, using a new IMSController, and wraps them
        /// in a controller. Types without a parameter case give null.
        /// </summary>
        public static OneWayValveControllerBase CreateDisabledOneWayValveController(ValveControllerType controllerType)
        {
            return CreateOneWayValveController(
                ValveParametersFactory.Create(
                    controllerType,
                    new IMSController()));
        }
    }

    #endregion
}
