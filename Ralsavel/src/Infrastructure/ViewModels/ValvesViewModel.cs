/*
 * Presents the 7032D solenoid valves as booleans read by name from the component base, plus an
 * inject gas flag derived from the cryofocuser zone. The live constructor builds its own zone view
 * model on the same event aggregator. It also listens to the cryofocuser, so a setpoint change
 * raises a change notice for InjectGasValve. Dispose detaches that handler and disposes the inner
 * view model.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.SL2.ViewModels.Base;
using Belrador.SLX.Events;
using Prism.Events;
using System.ComponentModel;

namespace Ralsavel.Infrastructure.ViewModels
{
	public class ValvesViewModel : ComponentsViewModelBase<SolenoidEvent, SolenoidEventArgs, bool>, I7032DValves, I7032DAnalogOuts
	{
		#region Constructors

		public ValvesViewModel() : base()
		{
			if (IsDesignTime) { }
		}

		internal ValvesViewModel(IEventAggregator eventAggregator) : base(eventAggregator, typeof(I7032DValves), false, 0)
		{
			// At design time the zone view model stays null and no handler is attached, which is
			// why UnsubscribeFromEvents checks it for null.
			if (IsDesignTime) return;
			_TemperatureZoneViewModel = new TemperatureZonesViewModel(EventAggregator);
			SubscribeToEvents();
		}

		#endregion

		#region Fields

		private readonly TemperatureZonesViewModel _TemperatureZoneViewModel;
		private bool _Disposed;

		#endregion

		#region Properties

		public bool ThreeWayValve => GetComponent("ThreeWayValve").Value;
		public bool CryoValve => GetComponent("CryoValve").Value;
		public bool PressurizeValve => GetComponent("PressurizeValve").Value;
		public bool BackFlushControlValve => GetComponent("BackFlushControlValve").Value;
		public bool TwoPositionA => GetComponent("TwoPositionA").Value;
		public bool TwoPositionB => GetComponent("TwoPositionB").Value;
		public bool GCSplitValve => GetComponent("GCSplitValve").Value;
		/// <summary>
		/// This is true only when the cryofocuser setpoint equals double.MaxValue exactly; any
		/// ordinary setpoint reads as false.
		/// </summary>
		public bool InjectGasValve => (_TemperatureZoneViewModel.Cryofocuser.Setpoint == double.MaxValue);

		#endregion

		#region Methods

		private void SubscribeToEvents()
		{
			_TemperatureZoneViewModel.Cryofocuser.PropertyChanged += Cryofocuser_PropertyChanged;
		}

		private void UnsubscribeFromEvents()
		{
			if (_TemperatureZoneViewModel != null)
				_TemperatureZoneViewModel.Cryofocuser.PropertyChanged -= Cryofocuser_PropertyChanged;
		}

		private void Cryofocuser_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only Setpoint changes raise the InjectGasValve notice; other zone property changes
			// are ignored.
			if (e.PropertyName.Equals(nameof(Belrador.SL2.Interfaces.ITemperatureZoneReadOnly<double>.Setpoint)))
				RaisePropertyChanged(nameof(InjectGasValve));
		}

		#endregion

		#region IDisposable

		protected override void Dispose(bool disposing)
		{
			if (!_Disposed)
			{
				if (disposing)
				{
					UnsubscribeFromEvents();
					_TemperatureZoneViewModel?.Dispose();
				}
				_Disposed = true;
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
