/*
 * Exposes the four 7032D temperature zones (rotary valve, transfer line, sample and cryofocuser),
 * each fetched by name from the base view model on every read. Both the 7032D-specific and the
 * general zone interfaces reach the same zones.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.SL2.Interfaces;
using Belrador.SL2.ViewModels.Base;
using Prism.Events;

namespace Ralsavel.Infrastructure.ViewModels
{
	public class TemperatureZonesViewModel : TemperatureZoneViewModelBase, I7032DTemperatureZones, ITemperatureZones
	{
		#region Constructors

		public TemperatureZonesViewModel() : base()
		{ if (IsDesignTime) { } }

		public TemperatureZonesViewModel(IEventAggregator eventAggregator) : base(eventAggregator, typeof(I7032DTemperatureZones), false, 0)
        { if (IsDesignTime) { } }
        #endregion

        #region Properties

        public ITemperatureZone<double> RotaryValve => GetComponent("RotaryValve");

        public ITemperatureZone<double> TransferLine => GetComponent("TransferLine");

        public ITemperatureZone<double> Sample => GetComponent("Sample");

        public ITemperatureZone<double> Cryofocuser => GetComponent("Cryofocuser");

		#endregion

	}
}
