/*
 * Publishes a ConfigurationModel's changes on the event aggregator as ConfigViewModelChangedEvent,
 * with the base class's property-change rebroadcast enabled at construction.
 */
using Belrador.MVVM.Models.Base;
using Ralsavel.Infrastructure.Events;
using Prism.Events;

namespace Ralsavel.Modules.Configuration
{
    internal sealed class ConfigurationPub : DataModelPublisher<ConfigurationModel, ConfigViewModelChangedEvent, ConfigViewModelChangedEventArgs, object>
    {
        public ConfigurationPub(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            EnableOnPropertyChangedRebroadcast();
        }
    }
}
