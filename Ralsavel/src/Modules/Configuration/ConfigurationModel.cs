/*
 * Holds the instrument configuration as a serializable, bindable model whose setters raise change
 * notifications through SetProperty. The parameterless constructor applies defaults. The copy
 * constructor builds a model from any IConfigurationModel by reflection. ShallowClone gives the
 * member-wise copy that the view model hands to processes as a snapshot. SetDefaultValues can be
 * called again at any time to reset all ten values.
 */
using Belrador.Common.Enums;
using Belrador.IMS.Valves;
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using Prism.Mvvm;

namespace Ralsavel.Modules.Configuration
{
    [System.Serializable()]
    public class ConfigurationModel : BindableBase, IFileModel<ConfigurationModel>, IShallowCloneable<ConfigurationModel>, IConfigurationModel
    {
        private double _AllowedOffset;
        private double _BackflushFlushTimePerPosition;
        private double _FlushTime;
        private double _GCFlowRateAtGCReady;
        private GCType _GCType;
        private double _GCWaitTimeOut;
        private bool _HasTedlarBag;
        private bool _IsCryofocuserEnabled;
        private double _MaximumPressure;
        private ValveControllerType _TwoWayValveType;

        /// <summary>
        /// Defaults are set here, so a new model and the copy constructor's starting point both
        /// hold every value.
        /// </summary>
        public ConfigurationModel()
        {
            SetDefaultValues();
        }

        /// <summary>
        /// Copies every public property by name through reflection, reading each through
        /// IConfigurationModel so any implementation can be copied. It starts from the default
        /// values, so if any exception stops the copy, the properties not yet copied keep them.
        /// </summary>
        internal ConfigurationModel(IConfigurationModel copy) : this()
        {
            try
            {
                var properties = GetType().GetProperties();
                var copyType = typeof(IConfigurationModel);
                foreach (var pi in properties)
                    pi.SetValue(this, copyType.GetProperty(pi.Name).GetValue(copy));
            }
            catch
            {
            }
        }

        public double AllowedOffset
        {
            get => _AllowedOffset;
            // Prism's SetProperty stores the value and raises PropertyChanged only when it differs
            // from the current one.
            set => SetProperty(ref _AllowedOffset, value);
        }

        public double BackflushFlushTimePerPosition
        {
            get => _BackflushFlushTimePerPosition;
            set => SetProperty(ref _BackflushFlushTimePerPosition, value);
        }

        public double FlushTime
        {
            get => _FlushTime;
            set => SetProperty(ref _FlushTime, value);
        }

        public double GCFlowRateAtGCReady
        {
            get => _GCFlowRateAtGCReady;
            set => SetProperty(ref _GCFlowRateAtGCReady, value);
        }

        public GCType GCType
        {
            get => _GCType;
            set => SetProperty(ref _GCType, value);
        }

        public double GCWaitTimeOut
        {
            get => _GCWaitTimeOut;
            set => SetProperty(ref _GCWaitTimeOut, value);
        }

        public bool HasTedlarBag
        {
            get => _HasTedlarBag;
            set => SetProperty(ref _HasTedlarBag, value);
        }

        public bool IsCryofocuserEnabled
        {
            get => _IsCryofocuserEnabled;
            set => SetProperty(ref _IsCryofocuserEnabled, value);
        }

        public double MaximumPressure
        {
            get => _MaximumPressure;
            set => SetProperty(ref _MaximumPressure, value);
        }

        public ValveControllerType TwoWayValveType
        {
            get => _TwoWayValveType;
            set => SetProperty(ref _TwoWayValveType, value);
        }

        /// <summary>
        /// Every property is reset through its setter, so each value that changes raises
        /// PropertyChanged; e.g. MaximumPressure becomes 45.0 and GCWaitTimeOut 30.
        /// </summary>
        public void SetDefaultValues()
        {
            GCFlowRateAtGCReady = 0;
            GCType = GCType.Ice;
            GCWaitTimeOut = 30;
            TwoWayValveType = ValveControllerType.MX;
            HasTedlarBag = false;
            IsCryofocuserEnabled = false;
            MaximumPressure = 45.0;
            FlushTime = 0.1;
            AllowedOffset = 0.1;
            BackflushFlushTimePerPosition = 0.5;
        }

        /// <summary>
        /// MemberwiseClone copies every backing field, so later assignments to this model's
        /// properties do not change the returned copy.
        /// </summary>
        public ConfigurationModel ShallowClone() => (ConfigurationModel)MemberwiseClone();
    }
}
