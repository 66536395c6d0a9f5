/*
 * Shows the stream and loop voltage sensors as calibration items and tracks the valve positions
 * that the instrument model publishes. The live constructor subscribes to the rotary stream and
 * loop valve changed events. Each event sets StreamSelectPosition or LoopSelectPosition, and a
 * loop change also updates LoopSelectPositionName. Two test methods step these properties through
 * a cycle, one position per call, without sending anything to the instrument. Dispose removes both
 * subscriptions.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.SL2.Models.Base;
using Belrador.SL2.ViewModels.Base;
using Belrador.SLX.Events;
using Ralsavel.Infrastructure.Events;
using Prism.Events;
using static Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D.Instrument7032D;

namespace Ralsavel.Infrastructure.ViewModels
{
	public class VoltageSensorsViewModel : CalibrationItemViewModelBase<VoltageSensorEvent, VoltageSensorEventArgs, double>, I7032DVoltageSensors
	{
		#region Constructors

		public VoltageSensorsViewModel() : base()
		{ if (IsDesignTime) { } }

		internal VoltageSensorsViewModel(IEventAggregator eventAggregator) : base(eventAggregator, typeof(I7032DVoltageSensors), null, false, 0)
		{
			SubscribeToEvents();
		}

		#endregion

		#region Fields

		private string _StreamSelectPosition;
		private LoopValvePositions _LoopSelectPosition;
		private int _LoopTestIndex;
		private int _TestStreamValveIndex;
		private bool _Disposed;
		/// <summary>
		/// The LoopSelectPosition setter keeps this equal to the loop position's enum name.
		/// </summary>
		private string _LoopSelectPositionName;

		#endregion

		/// <summary>
		/// Cycles through INJECT, ELUTE, PRESSURIZE and LOAD, one per call. After LOAD the index is
		/// 4, so the next call wraps it to 0 and sets INJECT.
		/// </summary>
		public void TestLoopValvePositions()
		{
			if (_LoopTestIndex > 3) _LoopTestIndex = 0;
			switch (_LoopTestIndex)
			{
			case 0:
				LoopSelectPosition = LoopValvePositions.INJECT;
				_LoopTestIndex++;
				break;
			case 1:
				LoopSelectPosition = LoopValvePositions.ELUTE;
				_LoopTestIndex++;
				break;
			case 2:
				LoopSelectPosition = LoopValvePositions.PRESSURIZE;
				_LoopTestIndex++;
				break;
			case 3:
				LoopSelectPosition = LoopValvePositions.LOAD;
				_LoopTestIndex++;
				break;
			default:
				LoopSelectPosition = LoopValvePositions.INJECT;
				_LoopTestIndex++;
				break;
			}
		}

		/// <summary>
		/// Sets "0" through "16" in turn, so each cycle has 17 values. After "16" the index is 17,
		/// and the next call resets it to 0.
		/// </summary>
		public void TestStreamValvePositions()
		{
			if (_TestStreamValveIndex > 16) _TestStreamValveIndex = 0;
			StreamSelectPosition = _TestStreamValveIndex.ToString();
			_TestStreamValveIndex++;
		}

		#region Properties

		public ICalibration<double> Stream => GetComponent("Stream");
		public ICalibration<double> Loop => GetComponent("Loop");

		public string StreamSelectPosition
		{
			get
			{
				return _StreamSelectPosition;
			}
			private set
			{
				SetProperty(ref _StreamSelectPosition, value);
			}
		}

		public LoopValvePositions LoopSelectPosition
		{
			get
			{
				return _LoopSelectPosition;
			}
			private set
			{
				// The name is refreshed after SetProperty so the enum and its text form stay in
				// step for bindings.
				SetProperty(ref _LoopSelectPosition, value);
				LoopSelectPositionName = value.ToString();
			}
		}

		public string LoopSelectPositionName
		{
			get
			{
				return _LoopSelectPositionName;
			}
			private set
			{
				SetProperty(ref _LoopSelectPositionName, value);
			}
		}

        #endregion
        /// <summary>
        /// The handlers store the published values as they arrive; the stream value already comes
        /// as text.
        /// </summary>
        private void OnLoopCallBack(RotaryLoopValveChangedEventArgs e) => LoopSelectPosition = e.Value;
		private void OnStreamCallBack(RotaryStreamValveChangedEventArgs obj) => StreamSelectPosition = obj.Value;

		private void SubscribeToEvents()
		{
			// Subscriptions are skipped when the base holds no event aggregator.
			EventAggregator?.GetEvent<RotaryStreamValveChangedEvent>().Subscribe(OnStreamCallBack);
			EventAggregator?.GetEvent<RotaryLoopValveChangedEvent>().Subscribe(OnLoopCallBack);
		}

		private void UnsubscribeFromEvents()
		{
			EventAggregator?.GetEvent<RotaryStreamValveChangedEvent>().Unsubscribe(OnStreamCallBack);
			EventAggregator?.GetEvent<RotaryLoopValveChangedEvent>().Unsubscribe(OnLoopCallBack);
		}

		#region IDisposable

		/// <summary>
		/// Unsubscribes only on the first explicit dispose, then always passes on to the base.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!_Disposed)
			{
				if (disposing)
				{
					UnsubscribeFromEvents();
				}
				_Disposed = true;
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
