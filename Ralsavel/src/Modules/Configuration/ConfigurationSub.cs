/*
 * Read-only configuration view for consumers. It subscribes through the event aggregator to the
 * same ConfigViewModelChangedEvent that ConfigurationPub uses. It answers each IConfigurationModel
 * property from the base class's DataModel.
 */
using Belrador.Common.Enums;
using Belrador.IMS.Valves;
using Belrador.MVVM.ViewModels.Base;
using Ralsavel.Infrastructure.Events;
using Prism.Events;

namespace Ralsavel.Modules.Configuration
{
    internal sealed class ConfigurationSub : DataModelSubscriber<ConfigurationModel, ConfigViewModelChangedEvent, ConfigViewModelChangedEventArgs, object>, IConfigurationModel
    {
        public ConfigurationSub()
        {
        }

        internal ConfigurationSub(IEventAggregator eventAggregator) : base(eventAggregator, true)
        {
        }

        /// <summary>
        /// Each getter reads DataModel at call time, so it reflects whatever model the base class
        /// last stored.
        /// </summary>
        public double AllowedOffset => DataModel.AllowedOffset;

        public double BackflushFlushTimePerPosition => DataModel.BackflushFlushTimePerPosition;

        public double FlushTime => DataModel.FlushTime;

        public double GCFlowRateAtGCReady => DataModel.GCFlowRateAtGCReady;

        public GCType GCType => DataModel.GCType;

        public double GCWaitTimeOut => DataModel.GCWaitTimeOut;

        public bool HasTedlarBag => DataModel.HasTedlarBag;

        public bool IsCryofocuserEnabled => DataModel.IsCryofocuserEnabled;

        public double MaximumPressure => DataModel.MaximumPressure;

        public ValveControllerType TwoWayValveType => DataModel.TwoWayValveType;
    }
}
