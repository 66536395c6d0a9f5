/*
 * Exposes read-only temperature values taken from the DataModel held by the DataModelSubscriber
 * base, which is typed to TemperaturesViewModelChangedEvent on the event aggregator. Each getter
 * reads DataModel when it is called, so it returns whatever value is held there at that moment.
 */
using Belrador.MVVM.ViewModels.Base;
using Ralsavel.Infrastructure.Events;
using Prism.Events;

namespace Ralsavel.Modules.Temperatures
{
    internal sealed class TemperaturesSub :
                                            DataModelSubscriber<TemperaturesModel,
                                                                      TemperaturesViewModelChangedEvent,
                                                                      TemperaturesViewModelChangedEventArgs,
                                                                      object>,
                                    ITemperaturesModel
    {
        #region Constructors & Destructor

        /// <summary>
        /// Passes nothing to the base, so no event aggregator is attached by this constructor.
        /// </summary>
        public TemperaturesSub() { }

        internal TemperaturesSub(IEventAggregator eventAggregator) : base(eventAggregator, true)
        { }

        /// <summary>
        /// Wraps the given values in a new TemperaturesModel, so the subscriber starts from its own
        /// copy instead of holding the caller's object.
        /// </summary>
        internal TemperaturesSub(IEventAggregator eventAggregator,
                                 ITemperaturesModel temperaturesModel)
            : base(eventAggregator, new TemperaturesModel(temperaturesModel), true)
        { }

        #endregion


        #region Properties

        public double BakeOutTimeOut => DataModel.BakeOutTimeOut;
        public double IdleMiniCanHeater => DataModel.IdleMiniCanHeater;

        public double BakeOutRotaryValvePlate => DataModel.BakeOutRotaryValvePlate;

        public double IdleRotaryValvePlate => DataModel.IdleRotaryValvePlate;

        public double BakeOutTransferLine => DataModel.BakeOutTransferLine;
        public double IdleTransferLine => DataModel.IdleTransferLine;

        #endregion
    }
}
