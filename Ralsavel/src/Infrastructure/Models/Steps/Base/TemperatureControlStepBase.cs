
/*
 * Declares an empty class whose only member is a no-argument constructor.
 */
namespace Ralsavel.Infrastructure.Models.Steps.Base
{
	class TemperatureControlStepBase
	{
		public TemperatureControlStepBase()
		{
		
		}
	}
}
