/*
 * Bundles what the bake-out step reads: the configuration and the status publisher, which go to
 * the shared base, and a temperatures copy, which is kept here.
 */
using Belrador.Common.Modules.Process;
using Ralsavel.Infrastructure.Models.Steps.Base;
using Ralsavel.Modules.Configuration;
using Ralsavel.Modules.Temperatures;

namespace Ralsavel.Modules.BakeOut.Parameters
{
    internal class BakeOutParameters : ParametersBase
    {
        internal BakeOutParameters(IConfigurationModel configuration,
                                   IProcessStatusPublisher processStatusPublisher,
                                   TemperaturesModel temperatures)
            : base(configuration, processStatusPublisher)
        {
            TemperaturesModel = temperatures;
        }

        internal TemperaturesModel TemperaturesModel { get; private set; }
    }
}
