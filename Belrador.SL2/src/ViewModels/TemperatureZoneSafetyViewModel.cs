using Prism.Events;
using Belrador.SL2.ViewModels.Base;

// I didn't make this an interface.  Because it doesn't make sense to make a full abstraction for simple objects.
namespace Belrador.SL2.ViewModels
{
    /// <summary>
    /// Adds nothing to the base; the component name it passes is what safety events are matched
    /// against.
    /// </summary>
    public class TemperatureZoneSafetyViewModel : SafetyViewModelBase
    {
        public TemperatureZoneSafetyViewModel(IEventAggregator eventAggregator, string componentName)
            : base(eventAggregator, componentName)
        {

        }
    }
}
