/*
 * Presents pressure sensors P1 and P2 as calibration items, looked up by name in the base view
 * model, which is typed to pressure sensor events with double values. Only this assembly can build
 * a live instance, and the change callback defers to the base.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.SL2.ViewModels.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Ralsavel.Infrastructure.ViewModels
{
	public class PressureSensorsViewModel : CalibrationItemViewModelBase<PressureSensorEvent, PressureSensorEventArgs, double>, I7032DPressureSensors
	{
		#region Constructors

		public PressureSensorsViewModel() : base()
		{ if (IsDesignTime) { } }

		internal PressureSensorsViewModel(IEventAggregator eventAggregator) : base(eventAggregator, typeof(I7032DPressureSensors), null, false, 0)
		{
			if (IsDesignTime) { }
		}

		#endregion

		#region Properties

		public Belrador.SL2.Models.Base.ICalibration<double> P1 => GetComponent("P1");
		public Belrador.SL2.Models.Base.ICalibration<double> P2 => GetComponent("P2");

		#endregion

		protected override void OnChangeCallBack(PressureSensorEventArgs obj)
		{
			base.OnChangeCallBack(obj);
		}
	}
}
