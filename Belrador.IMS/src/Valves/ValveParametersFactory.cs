/*
 * Creates the parameter model for a one-way valve type, filled with retry, timing and voltage
 * settings that default to IMSConstants values. Create resolves the name and then hands off to one
 * builder per supported type. Each builder constructs the model and sets the writable settings
 * through an object initializer. Only EightPort and SixteenPort are supported, and every other
 * type produces null.
 */
using Belrador.IMS.Constants;
using Belrador.IMS.Controllers;
using Belrador.IMS.Valves.EightPortValve;
using Belrador.IMS.Valves.SixteenPortValve;
using Belrador.IMS.Valves.ValveParametersBase;
using System;
using System.Diagnostics;

namespace Belrador.IMS.Valves
{
    public static class ValveParametersFactory
    {
        #region Methods

        /// <summary>
        /// attemptDelaySecs becomes a TimeSpan, so 2.5 gives a 2.5-second AttemptDelay.
        /// VoltageWindow is never set here and keeps its default of 0.
        /// </summary>
        public static ValveParametersModelBase Create(
            ValveControllerType valveControllerType,
            IMSController controller,
            byte maxAttempts = IMSConstants.ROTARY_VALVE_DEFAULT_MAX_ATTEMPTS,
            double attemptDelaySecs = IMSConstants.ROTARY_VALVE_DEFAULT_ATTEMPT_DELAY_SECS,
            int stepsPerFullRotation = IMSConstants.ROTARY_VALVE_DEFAULT_STEPS_PER_FULL_ROTATION,
            double voltageCap = IMSConstants.ROTARY_VALVE_DEFAULT_VOLTAGE_CAP,
            string name = null,
            string logDirectory = @"C:\SmartLabs\Data\ErrorLogs\")
        {
            // Debug.Assert fires only in debug builds. In release builds, Unknown passes through
            // and ends at the null return.
            Debug.Assert(valveControllerType != ValveControllerType.Unknown,
                "Invalid valve controller type provided");

            // A null, empty or whitespace name takes the enum member's name, so EightPort gives
            // "EightPort".
            if (string.IsNullOrWhiteSpace(name))
                name = valveControllerType.ToString();

            switch (valveControllerType)
            {
                case ValveControllerType.EightPort:
                    return CreateEightPortValveParameters(name, controller, logDirectory, maxAttempts, attemptDelaySecs, stepsPerFullRotation, voltageCap);

                case ValveControllerType.SixteenPort:
                    return CreateSixteenPortValveParameters(name, controller, logDirectory, maxAttempts, attemptDelaySecs, stepsPerFullRotation, voltageCap);

                default:
                    break;
            }

            // ValveControllerFactory passes this null on, so the caller ends up with no
            // controller.
            return null;
        }

        /// <summary>
        /// The defaults here are never used, because Create passes every argument. The object
        /// initializer runs after the constructor, so all settings are in place before the model is
        /// returned.
        /// </summary>
        private static ValveParametersModelBase CreateEightPortValveParameters(
            string name,
            IMSController controller,
            string logDirectory,
            byte maxAttempts = IMSConstants.ROTARY_VALVE_DEFAULT_MAX_ATTEMPTS,
            double attemptDelaySecs = IMSConstants.ROTARY_VALVE_DEFAULT_ATTEMPT_DELAY_SECS,
            int stepsPerFullRotation = IMSConstants.ROTARY_VALVE_DEFAULT_STEPS_PER_FULL_ROTATION,
            double voltageCap = IMSConstants.ROTARY_VALVE_DEFAULT_VOLTAGE_CAP)
        {
            return new EightPortValveParametersModel(name, controller, logDirectory)
            {
                MaxAttemptsCount = maxAttempts,

                AttemptDelay = TimeSpan.FromSeconds(attemptDelaySecs),

                StepsPerFullRotation = stepsPerFullRotation,

                VoltageCap = voltageCap
            };
        }

        /// <summary>
        /// Works like the eight-port builder, but creates a SixteenPortValveParametersModel.
        /// </summary>
        private static ValveParametersModelBase CreateSixteenPortValveParameters(
            string name,
            IMSController controller,
            string logDirectory,
            byte maxAttempts = IMSConstants.ROTARY_VALVE_DEFAULT_MAX_ATTEMPTS,
            double attemptDelaySecs = IMSConstants.ROTARY_VALVE_DEFAULT_ATTEMPT_DELAY_SECS,
            int stepsPerFullRotation = IMSConstants.ROTARY_VALVE_DEFAULT_STEPS_PER_FULL_ROTATION,
            double voltageCap = IMSConstants.ROTARY_VALVE_DEFAULT_VOLTAGE_CAP)
        {
            return new SixteenPortValveParametersModel(name, controller, logDirectory)
            {
                MaxAttemptsCount = maxAttempts,

                AttemptDelay = TimeSpan.FromSeconds(attemptDelaySecs),

                StepsPerFullRotation = stepsPerFullRotation,

                VoltageCap = voltageCap
            };
        }
    }

    #endregion
}
