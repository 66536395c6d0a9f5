/*
 * Holds five temperature settings and a bake-out timeout as bindable doubles, each raising
 * PropertyChanged through Prism's SetProperty when its value changes. New instances take their
 * values from SetDefaultValues, the internal constructor copies another ITemperaturesModel by
 * property name, and ShallowClone gives a memberwise copy. TemperaturesViewModel edits an
 * instance, and TemperaturesSub keeps its own copy.
 */
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;

namespace Ralsavel.Modules.Temperatures
{
    /// <summary>
    /// Instrument Temperature Model
    /// </summary>
    [System.Serializable]
    public class TemperaturesModel : Prism.Mvvm.BindableBase,
                                     IFileModel<TemperaturesModel>, IShallowCloneable<TemperaturesModel>,
                                     ITemperaturesModel

    {
        const double DEFAULT_TIMEOUT = 10.0;

        public TemperaturesModel()
        {
            SetDefaultValues();
        }

        /// <summary>
        /// Does not call SetDefaultValues, so every property starts at zero and then takes the
        /// value of the same-named property on the source's runtime type; a TemperaturesSub source,
        /// for example, supplies values read from its DataModel.
        /// </summary>
        internal TemperaturesModel(ITemperaturesModel copy)
        {
            try
            {
                var properties = this.GetType().GetProperties();
                var copyType = copy.GetType();

                foreach (var property in properties)
                    property.SetValue(this,
                                      copyType.GetProperty(property.Name)
                                              .GetValue(copy));
            }
            catch
            { }
        }

        private double _BakeOutRotaryValvePlate;
        public double BakeOutRotaryValvePlate
        {
            get { return _BakeOutRotaryValvePlate; }
            set { this.SetProperty(ref this._BakeOutRotaryValvePlate, value); }
        }


        private double _BakeOutTimeOut;
        public double BakeOutTimeOut
        {
            get { return _BakeOutTimeOut; }
            set { this.SetProperty(ref this._BakeOutTimeOut, value); }
        }

        private double _BakeOutTransferLine;
        public double BakeOutTransferLine
        {
            get { return _BakeOutTransferLine; }
            set { this.SetProperty(ref this._BakeOutTransferLine, value); }
        }

        private double _IdleMiniCanHeater;
        public double IdleMiniCanHeater
        {
            get { return _IdleMiniCanHeater; }
            set { this.SetProperty(ref this._IdleMiniCanHeater, value); }
        }

        private double _IdleRotaryValvePlate;
        public double IdleRotaryValvePlate
        {
            get { return _IdleRotaryValvePlate; }
            set { this.SetProperty(ref this._IdleRotaryValvePlate, value); }
        }

        private double _IdleTransferLine;
        public double IdleTransferLine
        {
            get { return _IdleTransferLine; }
            set { this.SetProperty(ref this._IdleTransferLine, value); }
        }

        /// <summary>
        /// Sets bake-out to 80 for both the rotary valve plate and the transfer line, the timeout
        /// to 10.0 and every idle value to 0; because the setters run, only values that actually
        /// differ raise PropertyChanged.
        /// </summary>
        public void SetDefaultValues()
        {
            BakeOutTimeOut = DEFAULT_TIMEOUT;

            BakeOutRotaryValvePlate = 80;
            BakeOutTransferLine = 80;

            IdleMiniCanHeater = 0;
            IdleRotaryValvePlate = 0;
            IdleTransferLine = 0;
        }

        /// <summary>
        /// The fields are all doubles, so the copy's values change independently of this instance.
        /// </summary>
        public TemperaturesModel ShallowClone()
        {
            return (TemperaturesModel)base.MemberwiseClone();
        }
    }
}
