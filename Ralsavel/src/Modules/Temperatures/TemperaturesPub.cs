/*
 * Publishes a TemperaturesModel on the Prism event aggregator through
 * TemperaturesViewModelChangedEvent; TemperaturesViewModel creates it, starts and stops it on each
 * model swap, and listens to its PropertyChanged.
 */
using Belrador.MVVM.Models.Base;
using Ralsavel.Infrastructure.Events;
using Prism.Events;

namespace Ralsavel.Modules.Temperatures
{
    public sealed class TemperaturesPub : DataModelPublisher<TemperaturesModel,
                                                           TemperaturesViewModelChangedEvent,
                                                           TemperaturesViewModelChangedEventArgs,
                                                           object>
    {
        #region Constructors & Destructor

        public TemperaturesPub(IEventAggregator eventAggregator) : base(eventAggregator)
        {

            EnableOnPropertyChangedRebroadcast();
        }

        #endregion
    }
}
