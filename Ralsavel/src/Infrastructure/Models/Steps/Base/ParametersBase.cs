/*
 * Carries the configuration model and process status publisher that step parameters share, both
 * fixed at construction. The generic form adds a settable Method whose type the subclass chooses.
 */
using Belrador.Common.Modules.Process;
using Ralsavel.Modules.Configuration;

namespace Ralsavel.Infrastructure.Models.Steps.Base
{
	abstract class ParametersBase<TofMethod> : ParametersBase
	{
		internal ParametersBase(IConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher) : base(configuration, processStatusPublisher)
		{

		}

		public TofMethod Method { get; set; }
	}
 

	class ParametersBase
	{
		internal ParametersBase(IConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher)
		{
			Configuration = configuration;
			ProcessStatusPublisher = processStatusPublisher;
		}

		internal IConfigurationModel Configuration { get; }

		internal IProcessStatusPublisher ProcessStatusPublisher { get; }
	}


}
