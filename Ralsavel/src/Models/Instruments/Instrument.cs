/*
 * Wraps one 7032D rotary instrument, built from the override settings and the configuration model,
 * and forwards its sensor, valve, zone and controller models. When the loop or stream voltage
 * sensor value changes, it works out the loop valve position or the stream position. If that
 * position actually changed, it publishes a rotary loop or stream valve changed event on the event
 * aggregator. Refresh refreshes the instrument and then republishes both events. Construction
 * builds the instrument before subscribing, because the subscriptions go through the instrument's
 * voltage sensor models.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Configuration;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
using Belrador.IMS.Enums;
using Belrador.IMS.Extensions;
using Belrador.MVVM.Models.Base;
using Ralsavel.Infrastructure.Constants;
using Ralsavel.Infrastructure.Directories;
using Ralsavel.Infrastructure.Events;
using Ralsavel.Modules.Configuration;
using Ralsavel.Modules.Override;
using Prism.Events;
using System;
using System.ComponentModel;

namespace Ralsavel.Models.Instruments
{
	internal sealed class Instrument : EventAggregatorBindableBase, IDisposable
	{
		#region Constructors

		/// <summary>
		/// Supplies the two-way valve type and GC type used when the instrument is built.
		/// </summary>
		private readonly IConfigurationModel _Configuration;
		

		internal Instrument(IEventAggregator eventAggregator, IConfigurationModel configuration)
			: base(eventAggregator)
		{
			_Configuration = configuration;
			Initialize();
		}



		#endregion

		#region Fields

		/// <summary>
		/// Set during construction by Initialize7032 from the factory result. Every forwarding
		/// property below reads through it.
		/// </summary>
		internal Instrument7032D Instrument7032D;
		private Instrument7032D.LoopValvePositions _LoopValvePosition;
		private bool _Disposed;
		private SixteenPortValvePositions _StreamValvePosition;


		#endregion

		#region Properties

		internal byte Comport => Instrument7032D.Comport;
		public Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D.E7032DGCController GCController => Instrument7032D.GCController;
		internal bool IsCommunicating => Instrument7032D.IsCommunicating;
		public Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D.E7032DLEDs LEDs => Instrument7032D.LEDs;
		public Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D.E7032DPressureSensors PressureSensors => Instrument7032D.PressureSensors;
		public Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D.E7032DTemperatureZones TemperatureZones => Instrument7032D.TemperatureZones;
		public Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D.E7032DValves Valves => Instrument7032D.Valves;
		public Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D.E7032DVoltageSensors VoltageSensors => Instrument7032D.VoltageSensors;

		public Instrument7032D.LoopValvePositions LoopValvePosition
		{
			get
			{
				return _LoopValvePosition;
			}
			private set
			{
				// SetProperty returns true only on a real change, so repeated readings of the same
				// position publish nothing.
				if (SetProperty(ref _LoopValvePosition, value)) RaiseRotaryLoopValveChangedEvent();
			}
		}

		public SixteenPortValvePositions StreamSelectValvePosition
		{
			get
			{
				return _StreamValvePosition;
			}
			private set
			{
				if (SetProperty(ref _StreamValvePosition, value)) RaiseRotaryStreamValveChangedEvent();
			}
		}

		#endregion

		#region EventHandlers

		private void Loop_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Any change of the loop sensor's Value asks the instrument for the loop position
			// again. The interface reference only supplies the property name "Value".
			if (e.PropertyName == nameof(Belrador.SL2.Models.Base.IComponentValue<int>.Value)) LoopValvePosition = Instrument7032D.GetLoopValvePosition();
		}

		private void Stream_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Looks up the stream position in the rotary position table by the stream sensor's
			// voltage. A voltage change that maps to the same position publishes nothing.
			if (e.PropertyName == nameof(Belrador.SL2.Models.Base.IComponentValue<int>.Value)) StreamSelectValvePosition = Instrument7032D.RotaryPositions.GetPositionByEncoderVoltage(VoltageSensors.Stream.Value).Position;
		}

		/// <summary>
		/// Sends the current loop position, naming this method as the source.
		/// </summary>
		private void RaiseRotaryLoopValveChangedEvent() =>
			EventAggregator?
			.GetEvent<RotaryLoopValveChangedEvent>()
			.Publish(new RotaryLoopValveChangedEventArgs(LoopValvePosition, nameof(RaiseRotaryLoopValveChangedEvent)));

		#endregion

		#region Methods


		/// <summary>
		/// Publishes both events unconditionally, unlike the property setters, so subscribers
		/// receive the current positions even with no change.
		/// </summary>
		public void Refresh()
		{
			Instrument7032D.Refresh();
			RaiseRotaryLoopValveChangedEvent();
			RaiseRotaryStreamValveChangedEvent();
		}

		/// <summary>
		/// The stream position goes out as text via AsString. VoltageSensorsViewModel stores that
		/// text as StreamSelectPosition.
		/// </summary>
		private void RaiseRotaryStreamValveChangedEvent() =>
						EventAggregator?
						.GetEvent<RotaryStreamValveChangedEvent>()
						.Publish(new RotaryStreamValveChangedEventArgs(StreamSelectValvePosition.AsString(), nameof(RaiseRotaryStreamValveChangedEvent)));

		public void SaveCalibrationData() => Instrument7032D.SaveCalibrationData();

		public void SendLinkActive() => Instrument7032D.SendLinkActive();

		
		/// <summary>
		/// Order matters here: SubscribeToEvents reaches VoltageSensors through Instrument7032D,
		/// which Initialize7032 creates.
		/// </summary>
		private void Initialize()
		{
			Initialize7032();
			SubscribeToEvents();
		}

		private void SubscribeToEvents()
		{
			VoltageSensors.Loop.PropertyChanged += Loop_PropertyChanged;
			VoltageSensors.Stream.PropertyChanged += Stream_PropertyChanged;
		}

		private void UnsubscribeFromEvents()

		{
			VoltageSensors.Loop.PropertyChanged -= Loop_PropertyChanged;
			VoltageSensors.Stream.PropertyChanged -= Stream_PropertyChanged;
		}

		private void Initialize7032()
		{
			// The configuration pairs the FiveTwoZero inlet type with the override flag and the
			// Unicard7, stream controller and loop controller COM ports.
			var configurationItem = new ConfigurationItem(Belrador.Instruments.AutoSamplers.Rotary.Enums.RotaryInletTypes.FiveTwoZero, OverrideSettings.Current.E7032.IsOverrideEnabled, OverrideSettings.Current.Unicard7.Comport, OverrideSettings.Current.StreamController.Comport, OverrideSettings.Current.LoopController.Comport);
			// The parameters also carry the calibration, configuration and log folders, the board
			// number, and the valve and GC types from configuration.
			RotaryInstrumentParametersBase parameters = RotaryInstrumentParametersFactory.Create(EventAggregator, configurationItem, Paths.Current.Calibration, Paths.Current.Configuration, AppConstants.BOARD_NUMBER, _Configuration.TwoWayValveType, _Configuration.GCType, Paths.Current.Logs, 60);
			// Created as a non-primary instrument and cast to Instrument7032D.
			Instrument7032D = RotaryInstrumentFactory.Create(parameters, isPrimary: false) as Instrument7032D;
			Instrument7032D.SetSampleIsSafetyEnabled(false);
			// Records the COM ports the instrument reports as in use back into the override
			// settings.
			OverrideSettings.Current.Unicard7.ComportInUse = Instrument7032D.Comport;
			OverrideSettings.Current.StreamController.ComportInUse = Instrument7032D.IMSStreamComport;
			OverrideSettings.Current.LoopController.ComportInUse = Instrument7032D.TwoWayValveComport;
		}

		#endregion

		#region IDisposable

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Detaches the sensor handlers before disposing the instrument that owns those sensors. A
		/// second call does nothing.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!_Disposed)
			{
				if (disposing)
				{
					UnsubscribeFromEvents();
					Instrument7032D?.Dispose();
				}
				_Disposed = true;
			}
		}

		#endregion
	}
}
