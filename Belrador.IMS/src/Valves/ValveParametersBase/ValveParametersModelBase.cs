/*
 * Holds the settings shared by every valve model. The name, controller and log directory are fixed
 * at construction, while the retry and voltage settings stay writable so a factory can fill them
 * in afterwards.
 */
using Belrador.IMS.Controllers;
using System;

namespace Belrador.IMS.Valves.ValveParametersBase
{
    public abstract class ValveParametersModelBase
    {
        #region Constructors

        /// <summary>
        /// Values are stored exactly as given, with no null or path checks.
        /// </summary>
        public ValveParametersModelBase(
            string name,
            IMSController controller,
            string logDirectory = @"C:\SmartLabs\Data\ErrorLogs\")
        {
            Name = name;

            IMSController = controller;

            LogDirectory = logDirectory;
        }

        #endregion

        #region Properties

        public TimeSpan AttemptDelay { get; set; }

        public IMSController IMSController { get; }

        public string LogDirectory { get; }

        /// <summary>
        /// Because this is a byte, it can hold at most 255 attempts.
        /// </summary>
        public byte MaxAttemptsCount { get; set; }

        public string Name { get; }

        public int StepsPerFullRotation { get; set; }

        public double VoltageCap { get; set; }

        public double VoltageWindow { get; set; }

        #endregion
    }
}
