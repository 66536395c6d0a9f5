/*
 * Per-run state shared by every backflush step: the base holds the configuration snapshot and
 * status publisher, and the view model as Method.
 */
using Belrador.Common.Modules.Process;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Ralsavel.Infrastructure.Models.Steps.Base;
using Ralsavel.Modules.Configuration;
using System;

namespace Ralsavel.Modules.Backflush.Process.Parameters
{
    internal class BackflushParameters : ParametersBase<BackflushViewModel>
    {
        internal BackflushParameters(IConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher) : base(configuration, processStatusPublisher)
        {
        }

        /// <summary>
        /// Rewritten by BackflushProcess before each front or back step.
        /// </summary>
        internal E7032Positions Position { get; set; }

        internal DateTime ProcessStartTime
        {
            get; set;
        }
    }
}
