/*
 * Holds one method's settings as bindable properties: six durations, five temperatures and the
 * cryofocuser flag. Each setter goes through Prism's SetProperty, which stores the value and
 * raises PropertyChanged only when the new value differs from the stored one. The constructor
 * calls SetDefaultValues, so a new instance starts with the defaults rather than zeros.
 * SetDefaultValues can also be called later to reset an edited instance. ShallowClone then copies
 * all the fields into a separate instance.
 */
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using Prism.Mvvm;
using System;

namespace Ralsavel.Modules.Method
{
    /// <summary>
    /// Serializable method settings holding durations, temperatures and the cryofocuser flag.
    /// </summary>
    [Serializable]
    public class MethodModel : BindableBase,
        IFileModel<MethodModel>,
        IShallowCloneable<MethodModel>,
        IMethodModel
    {
        /// <summary>
        /// The setters and SetDefaultValues change these fields through their properties rather
        /// than by direct writes, so every change in the shown code raises PropertyChanged.
        /// </summary>
        private double _IntStdFlushDuration;
        private double _IntStdTransferDuration;
        private double _SampleFlushDuration;
        private double _SampleTransferDuration;
        private double _InjectionDuration;
        private double _InletFlushDuration;
        private bool _IsUseCryofocuser;
        private double _FocusingTemperature;
        private double _DesorptionTemperature;
        private double _SampleTemperature;
        private double _ValvesTemperature;
        private double _GCTransferLineTemperature;

        // ----------------------------------------
        //  Public Properties
        // ----------------------------------------
        public double IntStdFlushDuration
        {
            get { return _IntStdFlushDuration; }
            // SetProperty returns without notifying when the values are equal. For example,
            // setting 0.1 when 0.1 is already stored raises no event.
            set { SetProperty(ref _IntStdFlushDuration, value); }
        }

        public double IntStdTransferDuration
        {
            get { return _IntStdTransferDuration; }
            set { SetProperty(ref _IntStdTransferDuration, value); }
        }

        public double SampleFlushDuration
        {
            get { return _SampleFlushDuration; }
            set { SetProperty(ref _SampleFlushDuration, value); }
        }

        public double SampleTransferDuration
        {
            get { return _SampleTransferDuration; }
            set { SetProperty(ref _SampleTransferDuration, value); }
        }

        public double InjectionDuration
        {
            get { return _InjectionDuration; }
            set { SetProperty(ref _InjectionDuration, value); }
        }

        public double InletFlushDuration
        {
            get { return _InletFlushDuration; }
            set { SetProperty(ref _InletFlushDuration, value); }
        }

        public bool IsUseCryofocuser
        {
            get { return _IsUseCryofocuser; }
            set { SetProperty(ref _IsUseCryofocuser, value); }
        }

        public double FocusingTemperature
        {
            get { return _FocusingTemperature; }
            set { SetProperty(ref _FocusingTemperature, value); }
        }

        public double DesorptionTemperature
        {
            get { return _DesorptionTemperature; }
            set { SetProperty(ref _DesorptionTemperature, value); }
        }

        public double SampleTemperature
        {
            get { return _SampleTemperature; }
            set { SetProperty(ref _SampleTemperature, value); }
        }

        public double ValvesTemperature
        {
            get { return _ValvesTemperature; }
            set { SetProperty(ref _ValvesTemperature, value); }
        }

        public double GCTransferLineTemperature
        {
            get { return _GCTransferLineTemperature; }
            set { SetProperty(ref _GCTransferLineTemperature, value); }
        }

        // ----------------------------------------
        //  Constructor(s)
        // ----------------------------------------
        public MethodModel()
        {
            // The defaults go through the setters, but no handler can subscribe before the
            // constructor returns, so the change notifications raised here reach no listener.
            SetDefaultValues();
        }

        /// <summary>
        /// MemberwiseClone copies every field; this is enough only while all fields are value
        /// types.
        /// </summary>
        public MethodModel ShallowClone()
        {
            return (MethodModel)MemberwiseClone();
        }

        /// <summary>
        /// Resets every property. Each assignment raises PropertyChanged only for values that
        /// differ from the current ones.
        /// </summary>
        public void SetDefaultValues()
        {
            // The duration defaults rise in order: internal standard flush 0.1, then transfer 0.2,
            // sample flush 0.5, then transfer 1, injection 1 and inlet flush 2.
            IntStdFlushDuration = 0.1;
            IntStdTransferDuration = 0.2;
            SampleFlushDuration = 0.5;
            SampleTransferDuration = 1;
            InjectionDuration = 1;
            InletFlushDuration = 2;
            // False equals the field's initial value, so this assignment notifies only when it
            // resets an instance that had the flag turned on.
            IsUseCryofocuser = false;
            // The focusing default is far below the other temperature defaults (-150 against 60 to
            // 100).
            FocusingTemperature = -150;
            // Valves and the GC transfer line share the default of 85. That sits between the
            // sample default of 60 and the desorption default of 100.
            DesorptionTemperature = 100;
            SampleTemperature = 60;
            ValvesTemperature = 85;
            GCTransferLineTemperature = 85;
        }
    }
}
