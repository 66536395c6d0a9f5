using Belrador.Common.Modules.Process;
using Belrador.Common.Modules.StepStatus.Models;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
using Ralsavel.Infrastructure.Calculations;
using Ralsavel.Infrastructure.Directories;
using Ralsavel.Infrastructure.Extensions;
using Ralsavel.Models;
using Ralsavel.Modules.Configuration;
using Ralsavel.Modules.Override;

namespace Ralsavel.Infrastructure.Models.Steps.Base
{
	/// <summary>
	/// Holds no state or behaviour; its constructor is empty.
	/// </summary>
	class TemperatureControlStepBase
	{
		public TemperatureControlStepBase()
		{
		
		}
	}
}
