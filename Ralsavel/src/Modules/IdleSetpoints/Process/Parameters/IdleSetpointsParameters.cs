/*
 * Carries what the idle-setpoints step reads: a concrete ConfigurationModel and the status
 * publisher, which go to the base, and an ITemperaturesModel that is set once here.
 */
using Belrador.Common.Modules.Process;
using Ralsavel.Infrastructure.Models.Steps.Base;
using Ralsavel.Modules.Configuration;
using Ralsavel.Modules.Temperatures;

namespace Ralsavel.Modules.IdleSetpoints.Process.Parameters
{
    internal class IdleSetpointsParameters : ParametersBase
    {
        internal IdleSetpointsParameters(ConfigurationModel configuration,
                                         IProcessStatusPublisher processStatusPublisher,
                                         ITemperaturesModel temperatures)
            : base(configuration, processStatusPublisher)
        {
            Temperatures = temperatures;
        }

        internal ITemperaturesModel Temperatures { get; }
    }
}
