using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels;
using Belrador.Common.Modules.Process.Commands;
using Belrador.MVVM.Commands;
using Ralsavel.Infrastructure.Enums;
using Ralsavel.Infrastructure.ViewModels;
using Prism.Events;
using System.ComponentModel;

namespace Ralsavel.Modules.Pressurize
{
    /// <summary>
    /// View model for the pressurize screen. It holds the operator's container and dilution choices
    /// plus the derived target and differential pressures, and the process receives it as its
    /// method argument.
    /// </summary>
    public class PressurizeViewModel : LeftNavViewToggleViewModelBase
    {
        #region Fields

        ContainerTypes _ContainerType;
        DilutionFactors _DilutionFactor;
        DilutionTypes _DilutionType;
        double _AbsolutePsia;
        double _FinalPsia;
        double _InitialPsia;
        double _Psid;
        double _TargetPsia;
        bool _IsEnabled;

        bool _Disposed;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Default constructor for instantiating the view model at design time
        /// </summary>
        public PressurizeViewModel()
        {
            // Design-time path: the sensor and valve view models get no event aggregator, and no
            // commands or subscriptions are created, so StartCommand, AbortCommand and
            // ResetCommand stay null.
            InitializeForDesignTime();

            if (IsDesignTime)
            {
                return;
            }
        }

        /// <summary>
        /// Constructor for PressurizeViewModel
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="commands"></param>
        internal PressurizeViewModel(IEventAggregator eventAggregator, IProcessCommands commands)
            : base(eventAggregator)
        {
            // In a designer, skip the command wiring and subscriptions, which need the injected
            // services.
            if (IsDesignTime)
            {
                return;
            }

            // Start and abort are the shared process commands; reset only restores this view
            // model's own values.
            StartCommand = commands.StartCommand;
            AbortCommand = commands.StopCommand;
            ResetCommand = new BelradorCommand(ResetCommandExecute, true);

            Initialize();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns a shallow clone of the current PressurizeViewModel
        /// </summary>
        /// <returns></returns>
        internal PressurizeViewModel ShallowClone() => new PressurizeViewModel()
        {
            AbsolutePsia = AbsolutePsia,
            ContainerType = ContainerType,
            DilutionFactor = DilutionFactor,
            DilutionType = DilutionType,
            FinalPsia = FinalPsia,
            InitialPsia = InitialPsia,
            Psid = Psid,
            TargetPsia = TargetPsia,
        };

        #endregion Methods

        #region Commands

        /// <summary>
        /// Command used to signal an abort
        /// </summary>
        public BelradorCommand AbortCommand { get; }

        /// <summary>
        /// Command used to signal a reset
        /// </summary>
        public BelradorCommand ResetCommand { get; }

        /// <summary>
        /// Command used to signal a start
        /// </summary>
        public BelradorCommand StartCommand { get; }

        #endregion Commands

        #region Properties

        /// <summary>
        /// Gets the value for the PressureSensors
        /// </summary>
        public PressureSensorsViewModel PressureSensors { get; private set; }

        /// <summary>
        /// Gets the value for the Valves
        /// </summary>
        public ValvesViewModel Valves { get; private set; }

        /// <summary>
        /// Gets a value that represents if PressurizeType is absolute
        /// </summary>
        public bool IsAbsolutePressurize => DilutionType == DilutionTypes.Absolute;

        /// <summary>
        /// Gets a value that represents if PressurizeType is factor
        /// </summary>
        public bool IsFactorPressurize => DilutionType == DilutionTypes.Factor;

        #endregion Properties

        #region BindableProperty - AbsolutePsia

        /// <summary>
        /// Gets/sets the value for AbsolutePsiaProperty
        /// </summary>
        public double AbsolutePsia
        {
            get { return _AbsolutePsia; }
            set { SetProperty(ref _AbsolutePsia, value); }
        }

        #endregion BindableProperty - AbsolutePsia

        #region BindableProperty - ContainerType

        /// <summary>
        /// Gets/sets the value for ContainerTypeProperty
        /// </summary>
        public ContainerTypes ContainerType
        {
            get { return _ContainerType; }
            set { SetProperty(ref _ContainerType, value); }
        }

        #endregion BindableProperty - ContainerType

        #region BindableProperty - DilutionFactor

        /// <summary>
        /// Gets/sets the value for DilutionFactorProperty
        /// </summary>
        public DilutionFactors DilutionFactor
        {
            get { return _DilutionFactor; }
            set { SetProperty(ref _DilutionFactor, value); }
        }

        #endregion BindableProperty - DilutionFactor

        #region BindableProperty - DilutionType

        /// <summary>
        /// Gets/sets the value for DilutionTypeProperty
        /// </summary>
        public DilutionTypes DilutionType
        {
            get { return _DilutionType; }
            set { SetProperty(ref _DilutionType, value); }
        }

        #endregion BindableProperty - DilutionType

        #region BindableProperty - FinalPsia

        /// <summary>
        /// Gets/sets the value for FinalPsiaProperty
        /// </summary>
        public double FinalPsia
        {
            get { return _FinalPsia; }
            set { SetProperty(ref _FinalPsia, value); }
        }

        #endregion BindableProperty - FinalPsia

        #region BindableProperty - InitialPsia

        /// <summary>
        /// Gets/sets the value for InitialPsiaProperty
        /// </summary>
        public double InitialPsia
        {
            get { return _InitialPsia; }
            set { SetProperty(ref _InitialPsia, value); }
        }

        #endregion BindableProperty - InitialPsia

        #region BindableProperty - IsEnabled

        /// <summary>
        /// Gets/sets the value for IsEnabled property
        /// </summary>
        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set { SetProperty(ref _IsEnabled, value); }
        }

        #endregion BindableProperty - IsEnabled

        #region BindableProperty - Psid

        /// <summary>
        /// Gets/sets the value for PsidProperty
        /// </summary>
        public double Psid
        {
            get { return _Psid; }
            set { SetProperty(ref _Psid, value); }
        }
        #endregion BindableProperty - Psid

        #region BindableProperty - TargetPsia

        /// <summary>
        /// Gets/sets the value for TargetPsiaProperty
        /// </summary>
        public double TargetPsia
        {
            get { return _TargetPsia; }
            set { SetProperty(ref _TargetPsia, value); }
        }

        #endregion BindableProperty - TargetPsia

        #region Methods

        /// <summary>
        /// Initializes the PressurizeViewModel
        /// </summary>
        private void Initialize()
        {
            // Sensors must exist before defaults and subscriptions, because CalculateTargetPsia
            // reads PressureSensors.P1 whenever a watched property changes.
            Valves = new ValvesViewModel(EventAggregator);
            PressureSensors = new PressureSensorsViewModel(EventAggregator);

            // Defaults are applied before subscribing, so these first assignments do not trigger
            // any recalculation.
            SetDefaultValues();
            SubscribeToEvents();
        }

        /// <summary>
        /// Initializes the PressurizeViewModel at design time
        /// </summary>
        private void InitializeForDesignTime()
        {
            Valves = new ValvesViewModel();
            PressureSensors = new PressureSensorsViewModel();
        }

        /// <summary>
        /// Subscribes to event publications
        /// </summary>
        private void SubscribeToEvents()
        {
            // Listens to this view model's own changes so TargetPsia and Psid follow the inputs
            // they derive from.
            base.PropertyChanged += new PropertyChangedEventHandler(PressurizeViewModel_PropertyChanged);

            (EventAggregator?.GetEvent<IsBusyChangedEvent>()).Subscribe(OnIsBusyCallBack);
        }

        /// <summary>
        /// Unsubscribes to event publications
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            base.PropertyChanged -= new PropertyChangedEventHandler(PressurizeViewModel_PropertyChanged);

            EventAggregator?.GetEvent<IsBusyChangedEvent>().Unsubscribe(OnIsBusyCallBack);
        }

        /// <summary>
        /// Calculates the value of Psid
        /// </summary>
        private void CalculatePsid()
        {
            // Differential gain over a run, e.g. InitialPsia 14.7 and FinalPsia 40.0 give Psid
            // 25.3.
            Psid = FinalPsia - InitialPsia;
        }

        /// <summary>
        /// Calculates the value of TargetPsia
        /// </summary>
        private void CalculateTargetPsia()
        {
            // In factor mode the target takes P1 at the moment a watched property changed and does
            // not follow P1 afterwards. For example, P1 14.7 and a factor whose GetDouble is 2
            // give 29.4. With DilutionType None, TargetPsia is left as it was.
            var p1 = PressureSensors.P1.Value;
            if (IsAbsolutePressurize)
                TargetPsia = AbsolutePsia;
            else if (IsFactorPressurize)
                TargetPsia = p1 * DilutionFactor.GetDouble();
        }

        /// <summary>
        /// Event raised when a property changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PressurizeViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // InitialPsia is recorded before FinalPsia during a run, so recalculating Psid on
            // FinalPsia alone sees both values.
            switch (e.PropertyName)
            {
                case nameof(AbsolutePsia): CalculateTargetPsia(); break;
                case nameof(DilutionFactor): CalculateTargetPsia(); break;
                case nameof(DilutionType):
                    {
                        // Both flags are computed from DilutionType, so their change notifications
                        // must be raised here by hand.
                        RaisePropertyChanged(nameof(IsAbsolutePressurize));
                        RaisePropertyChanged(nameof(IsFactorPressurize));
                        CalculateTargetPsia();
                    }
                    break;
                case nameof(FinalPsia): { CalculatePsid(); CalculateTargetPsia(); } break;
            }
        }

        /// <summary>
        /// Event raised when the reset command is signalled
        /// </summary>
        /// <param name="obj"></param>
        private void ResetCommandExecute(object obj)
        {
            SetDefaultValues();
        }

        /// <summary>
        /// Resets all internal properties
        /// </summary>
        private void SetDefaultValues()
        {
            // Once subscribed, DilutionType becomes None before FinalPsia is zeroed. The
            // recalculation triggered by FinalPsia therefore leaves TargetPsia at 0 and gives Psid
            // 0 - 0.
            ContainerType = ContainerTypes.None;
            DilutionType = DilutionTypes.None;
            DilutionFactor = DilutionFactors.None;
            AbsolutePsia = 0d;
            TargetPsia = 0d;
            InitialPsia = 0d;
            FinalPsia = 0d;
            Psid = 0d;
            IsEnabled = true;
        }

        /// <summary>
        /// Event raised when IsBusy is published
        /// </summary>
        /// <param name="obj"></param>
        private void OnIsBusyCallBack(IsBusyChangedEventArgs obj)
        {
            // Inputs are disabled while the application reports busy and re-enabled when it
            // clears.
            IsEnabled = !obj.Value;
        }

        #region IDisposable Members

        /// <summary>
        /// Runs the teardown once: unsubscribes first so no handler fires on disposed children,
        /// then disposes the sensors and valves. The base is called on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromEvents();
                    PressureSensors?.Dispose();
                    Valves?.Dispose();
                }

                _Disposed = true;
            }

            base.Dispose(disposing);
        }
        #endregion IDisposable Members
        #endregion Methods
    }
}
