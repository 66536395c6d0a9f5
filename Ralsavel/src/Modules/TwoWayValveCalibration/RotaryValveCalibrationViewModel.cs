/*
 * Exposes the rotary valve calibration values (movement offset, steps per rotation and run
 * current) as pass-through properties over a RotaryValveCalibrationData model held by the
 * IOViewModelBase base. The Model setter moves the PropertyChanged handler from the old model to
 * the new one. Any model change therefore marks the view model as needing a save, clears
 * FileSavedAt and re-raises the same property name here. Initialize sets the file extension,
 * export format and configuration folder before creating the first model.
 */
using Belrador.MVVM.ViewModels.Base;
using Ralsavel.Infrastructure.Constants;
using System.ComponentModel;

namespace Ralsavel.Modules.TwoWayValveCalibration
{
    public sealed class RotaryValveCalibrationViewModel : IOViewModelBase<RotaryValveCalibrationData>, IRotaryValveCalibrationData
    {
        public RotaryValveCalibrationViewModel()
        {
            Initialize();
        }

        /// <summary>
        /// These setters raise nothing themselves; notification arrives through the model's
        /// PropertyChanged and _Model_PropertyChanged.
        /// </summary>
        public int MovementOffset
        {
            get { return Model.MovementOffset; }
            set { Model.MovementOffset = value; }
        }

        public int StepsPerRotation
        {
            get { return Model.StepsPerRotation; }
            set { Model.StepsPerRotation = value; }
        }

        public byte? RunCurrent
        {
            get { return Model.RunCurrent; }
            set { Model.RunCurrent = value; }
        }


        private RotaryValveCalibrationData _Model;
        /// <summary>
        /// Detaching before replacing keeps a discarded model from still marking this view model as
        /// changed.
        /// </summary>
        protected override RotaryValveCalibrationData Model
        {
            get
            {
                return _Model;
            }
            set
            {
                if (_Model != null)
                    _Model.PropertyChanged -= _Model_PropertyChanged;

                _Model = value;

                if (_Model != null)
                    _Model.PropertyChanged += _Model_PropertyChanged;
            }
        }


        /// <summary>
        /// Creates a model only if none exists, then lets the model reset its own values; those
        /// resets flow through _Model_PropertyChanged and set RequireSave.
        /// </summary>
        protected override void SetModelDefaultValues()
        {
            if (Model == null)
                Model = new RotaryValveCalibrationData();

            Model.SetDefaultValues();
        }



        /// <summary>
        /// Forwards the model's property name unchanged, which works because the view model's
        /// property names match the model's.
        /// </summary>
        private void _Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RequireSave = true;
            FileSavedAt = string.Empty;

            RaisePropertyChanged(e.PropertyName);
        }

        private void Initialize()
        {
            DefaultExtension = FileExtensions.ROTARY_VALVE_CAL_EXTENSION;
            DefaultSelectedExportFormat = FileExtensions.ROTARY_VALVE_CAL_EXTENSION;
            DefaultFolder = Ralsavel.Infrastructure.Directories.Paths.Current.Configuration;

            Model = new RotaryValveCalibrationData();
        }


    }
}
